/*
 * Recognizes preprocessor directive lines and their parts. Each method takes a start position and
 * the whole text, and returns the index just past its match, or -1 on failure. The elif, else,
 * endif, define and undef recognizers match a keyword and then an expression, a symbol or only
 * horizontal whitespace. They then look ahead for a line terminator, a comment or the end of text,
 * which they check but do not consume. A symbol is an identifierBody, whose first character is
 * checked against identifierStartRanges, followed by trailing horizontal whitespace.
 */
namespace CSharpParser {
public partial class PreParser
{
  // Inclusive character ranges that may start an identifier.
  private static readonly int[] identifierStartRanges =
  {
    65, 90, 95, 95, 97, 122, 170, 170, 181, 181, 186, 186, 192, 214, 216, 246, 248, 705, 710, 721,
    736, 740, 750, 750, 890, 893, 902, 902, 904, 906, 908, 908, 910, 929, 931, 974, 976, 1013,
    1015, 1153, 1162, 1299, 1329, 1366, 1369, 1369, 1377, 1415, 1488, 1514, 1520, 1522, 1569, 1594,
    1600, 1610, 1646, 1647, 1649, 1747, 1749, 1749, 1765, 1766, 1774, 1775, 1786, 1788, 1791, 1791,
    1808, 1808, 1810, 1839, 1869, 1901, 1920, 1957, 1969, 1969, 1994, 2026, 2036, 2037, 2042, 2042,
    2308, 2361, 2365, 2365, 2384, 2384, 2392, 2401, 2427, 2431, 2437, 2444, 2447, 2448, 2451, 2472,
    2474, 2480, 2482, 2482, 2486, 2489, 2493, 2493, 2510, 2510, 2524, 2525, 2527, 2529, 2544, 2545,
    2565, 2570, 2575, 2576, 2579, 2600, 2602, 2608, 2610, 2611, 2613, 2614, 2616, 2617, 2649, 2652,
    2654, 2654, 2674, 2676, 2693, 2701, 2703, 2705, 2707, 2728, 2730, 2736, 2738, 2739, 2741, 2745,
    2749, 2749, 2768, 2768, 2784, 2785, 2821, 2828, 2831, 2832, 2835, 2856, 2858, 2864, 2866, 2867,
    2869, 2873, 2877, 2877, 2908, 2909, 2911, 2913, 2929, 2929, 2947, 2947, 2949, 2954, 2958, 2960,
    2962, 2965, 2969, 2970, 2972, 2972, 2974, 2975, 2979, 2980, 2984, 2986, 2990, 3001, 3077, 3084,
    3086, 3088, 3090, 3112, 3114, 3123, 3125, 3129, 3168, 3169, 3205, 3212, 3214, 3216, 3218, 3240,
    3242, 3251, 3253, 3257, 3261, 3261, 3294, 3294, 3296, 3297, 3333, 3340, 3342, 3344, 3346, 3368,
    3370, 3385, 3424, 3425, 3461, 3478, 3482, 3505, 3507, 3515, 3517, 3517, 3520, 3526, 3585, 3632,
    3634, 3635, 3648, 3654, 3713, 3714, 3716, 3716, 3719, 3720, 3722, 3722, 3725, 3725, 3732, 3735,
    3737, 3743, 3745, 3747, 3749, 3749, 3751, 3751, 3754, 3755, 3757, 3760, 3762, 3763, 3773, 3773,
    3776, 3780, 3782, 3782, 3804, 3805, 3840, 3840, 3904, 3911, 3913, 3946, 3976, 3979, 4096, 4129,
    4131, 4135, 4137, 4138, 4176, 4181, 4256, 4293, 4304, 4346, 4348, 4348, 4352, 4441, 4447, 4514,
    4520, 4601, 4608, 4680, 4682, 4685, 4688, 4694, 4696, 4696, 4698, 4701, 4704, 4744, 4746, 4749,
    4752, 4784, 4786, 4789, 4792, 4798, 4800, 4800, 4802, 4805, 4808, 4822, 4824, 4880, 4882, 4885,
    4888, 4954, 4992, 5007, 5024, 5108, 5121, 5740, 5743, 5750, 5761, 5786, 5792, 5866, 5870, 5872,
    5888, 5900, 5902, 5905, 5920, 5937, 5952, 5969, 5984, 5996, 5998, 6000, 6016, 6067, 6103, 6103,
    6108, 6108, 6176, 6263, 6272, 6312, 6400, 6428, 6480, 6509, 6512, 6516, 6528, 6569, 6593, 6599,
    6656, 6678, 6917, 6963, 6981, 6987, 7424, 7615, 7680, 7835, 7840, 7929, 7936, 7957, 7960, 7965,
    7968, 8005, 8008, 8013, 8016, 8023, 8025, 8025, 8027, 8027, 8029, 8029, 8031, 8061, 8064, 8116,
    8118, 8124, 8126, 8126, 8130, 8132, 8134, 8140, 8144, 8147, 8150, 8155, 8160, 8172, 8178, 8180,
    8182, 8188, 8305, 8305, 8319, 8319, 8336, 8340, 8450, 8450, 8455, 8455, 8458, 8467, 8469, 8469,
    8473, 8477, 8484, 8484, 8486, 8486, 8488, 8488, 8490, 8493, 8495, 8505, 8508, 8511, 8517, 8521,
    8526, 8526, 8544, 8580, 11264, 11310, 11312, 11358, 11360, 11372, 11380, 11383, 11392, 11492,
    11520, 11557, 11568, 11621, 11631, 11631, 11648, 11670, 11680, 11686, 11688, 11694, 11696, 11702,
    11704, 11710, 11712, 11718, 11720, 11726, 11728, 11734, 11736, 11742, 12293, 12295, 12321, 12329,
    12337, 12341, 12344, 12348, 12353, 12438, 12445, 12447, 12449, 12538, 12540, 12543, 12549, 12588,
    12593, 12686, 12704, 12727, 12784, 12799, 13312, 19893, 19968, 40891, 40960, 42124, 42775, 42778,
    43008, 43009, 43011, 43013, 43015, 43018, 43020, 43042, 43072, 43123, 44032, 55203, 63744, 64045,
    64048, 64106, 64112, 64217, 64256, 64262, 64275, 64279, 64285, 64285, 64287, 64296, 64298, 64310,
    64312, 64316, 64318, 64318, 64320, 64321, 64323, 64324, 64326, 64433, 64467, 64829, 64848, 64911,
    64914, 64967, 65008, 65019, 65136, 65140, 65142, 65276, 65313, 65338, 65345, 65370, 65382, 65470,
    65474, 65479, 65482, 65487, 65490, 65495, 65498, 65500
  };

  /// <summary>
  /// Matches the four letters of elif, then the S rule, then an expression. It succeeds only when a
  /// line ending, a comment or the end of text follows the expression.
  /// </summary>
  private int __GENERATED_PEG__RULE__elifDirective__(int pos, string text)
  {
    char ch;
    int lastPos = -1;
    int pos2 = pos;
    // The length check comes first so the four indexed reads stay inside the text.
    if (pos2 + 4 <= text.Length && text[pos2] == 'e' && text[pos2 + 1] == 'l' && text[pos2 + 2] == 'i' && text[pos2 + 3] == 'f')
      lastPos = pos2 + 4;
    if (lastPos < 0)
      return -1;
    int spaceEnd = __GENERATED_PEG__RULE__S__(lastPos, text);
    if (spaceEnd < 0)
      return -1;
    int exprEnd = __GENERATED_PEG__RULE__expression__(spaceEnd, text);
    if (exprEnd < 0)
      return -1;

    // Lookahead for a line ending. A lone carriage return, a carriage return plus line feed, a
    // line feed, or either Unicode line or paragraph separator all count.
    int endPos = -1;
    pos2 = exprEnd;
    if (pos2 < text.Length)
    {
      ch = text[pos2];
      pos2++;
      // A carriage return alone ends the line; a following line feed is folded into the same
      // ending.
      if (ch == '\r')
      {
        endPos = pos2;
        if (pos2 < text.Length && text[pos2] == '\n')
          endPos = pos2 + 1;
      }
      else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
        endPos = pos2;
    }
    // With no line ending, a comment may close the line instead. Failing that, the directive is
    // accepted only at the very end of the text.
    if (endPos < 0)
    {
      endPos = __GENERATED_PEG__RULE__comment__(exprEnd, text);
      if (endPos < 0)
        endPos = exprEnd < text.Length ? -1 : exprEnd;
    }
    // Returns exprEnd, not endPos, so the terminator or comment is left for the caller. For "elif
    // X\n" with the expression ending at 6, the result is 6, not 7.
    return endPos < 0 ? -1 : exprEnd;
  }

  /// <summary>
  /// Matches the four letters of else followed by zero or more horizontal whitespace characters.
  /// Unlike elif, no S rule is required, so "else" directly followed by a line ending also matches.
  /// </summary>
  private int __GENERATED_PEG__RULE__elseDirective__(int pos, string text)
  {
    char ch;
    int lastPos = -1;
    int pos2 = pos;
    if (pos2 + 4 <= text.Length && text[pos2] == 'e' && text[pos2 + 1] == 'l' && text[pos2 + 2] == 's' && text[pos2 + 3] == 'e')
    {
      pos2 += 4;
      // lastPos is updated before each test, so the loop leaves it at the first non-whitespace
      // character or at the end of the text.
      while (true)
      {
        lastPos = pos2;
        if (pos2 >= text.Length)
          break;
        ch = text[pos2];
        // Tab, vertical tab, form feed, space and the listed Unicode space characters count as
        // whitespace. Line endings are excluded, so they remain for the lookahead.
        if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
              || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
          break;
        pos2++;
      }
    }
    if (lastPos < 0)
      return -1;

    int endPos = -1;
    pos2 = lastPos;
    if (pos2 < text.Length)
    {
      ch = text[pos2];
      pos2++;
      if (ch == '\r')
      {
        endPos = pos2;
        if (pos2 < text.Length && text[pos2] == '\n')
          endPos = pos2 + 1;
      }
      else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
        endPos = pos2;
    }
    if (endPos < 0)
    {
      endPos = __GENERATED_PEG__RULE__comment__(lastPos, text);
      if (endPos < 0)
        endPos = lastPos < text.Length ? -1 : lastPos;
    }
    // Other text after the keyword, as in "elsewhere", fails here unless the comment rule accepts
    // it at that position.
    return endPos < 0 ? -1 : lastPos;
  }

  /// <summary>
  /// Same shape as the else recognizer, with the five letters of endif. For "endif  \r\n" at 0, the
  /// keyword ends at 5, whitespace at 7, the CRLF gives endPos 9, and the result is 7.
  /// </summary>
  private int __GENERATED_PEG__RULE__endifDirective__(int pos, string text)
  {
    char ch;
    int lastPos = -1;
    int pos2 = pos;
    if (pos2 + 5 <= text.Length && text[pos2] == 'e' && text[pos2 + 1] == 'n' && text[pos2 + 2] == 'd' && text[pos2 + 3] == 'i' && text[pos2 + 4] == 'f')
    {
      pos2 += 5;
      while (true)
      {
        lastPos = pos2;
        if (pos2 >= text.Length)
          break;
        ch = text[pos2];
        if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
              || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
          break;
        pos2++;
      }
    }
    if (lastPos < 0)
      return -1;

    int endPos = -1;
    pos2 = lastPos;
    if (pos2 < text.Length)
    {
      ch = text[pos2];
      pos2++;
      if (ch == '\r')
      {
        endPos = pos2;
        if (pos2 < text.Length && text[pos2] == '\n')
          endPos = pos2 + 1;
      }
      else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
        endPos = pos2;
    }
    // A comment directly after the keyword or its whitespace is allowed in place of a line ending.
    if (endPos < 0)
    {
      endPos = __GENERATED_PEG__RULE__comment__(lastPos, text);
      if (endPos < 0)
        endPos = lastPos < text.Length ? -1 : lastPos;
    }
    return endPos < 0 ? -1 : lastPos;
  }

  /// <summary>
  /// Mirrors elif, but reads a symbol instead of an expression. symbolEnd already includes any
  /// whitespace after the name, because the symbol rule consumes it.
  /// </summary>
  private int __GENERATED_PEG__RULE__defineDirective__(int pos, string text)
  {
    char ch;
    int lastPos = -1;
    int pos2 = pos;
    if (pos2 + 6 <= text.Length && text[pos2] == 'd' && text[pos2 + 1] == 'e' && text[pos2 + 2] == 'f'
        && text[pos2 + 3] == 'i' && text[pos2 + 4] == 'n' && text[pos2 + 5] == 'e')
      lastPos = pos2 + 6;
    if (lastPos < 0)
      return -1;
    int spaceEnd = __GENERATED_PEG__RULE__S__(lastPos, text);
    if (spaceEnd < 0)
      return -1;
    int symbolEnd = __GENERATED_PEG__RULE__symbol__(spaceEnd, text);
    if (symbolEnd < 0)
      return -1;

    int endPos = -1;
    pos2 = symbolEnd;
    if (pos2 < text.Length)
    {
      ch = text[pos2];
      pos2++;
      if (ch == '\r')
      {
        endPos = pos2;
        if (pos2 < text.Length && text[pos2] == '\n')
          endPos = pos2 + 1;
      }
      else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
        endPos = pos2;
    }
    if (endPos < 0)
    {
      endPos = __GENERATED_PEG__RULE__comment__(symbolEnd, text);
      if (endPos < 0)
        endPos = symbolEnd < text.Length ? -1 : symbolEnd;
    }
    return endPos < 0 ? -1 : symbolEnd;
  }

  /// <summary>
  /// The first character must fall within one of the pairs in identifierStartRanges. Any further
  /// characters come from repeated identifierPartCharacters matches.
  /// </summary>
  private int __GENERATED_PEG__RULE__identifierBody__(int pos, string text)
  {
    int lastPos = -1;
    int pos2 = pos;
    if (pos2 < text.Length)
    {
      char ch = text[pos2];
      pos2++;
      // The table is read as inclusive low/high pairs in ascending order.
      for (int i = 0; i < identifierStartRanges.Length; i += 2)
      {
        // Because the pairs are ascending, a character below the current low bound cannot fall
        // into any later pair, so the search stops and the match fails. A character between one
        // pair's high bound and the next pair's low bound fails here on the next iteration.
        if (ch < identifierStartRanges[i])
          break;
        if (ch <= identifierStartRanges[i + 1])
        {
          lastPos = pos2;
          break;
        }
      }
    }
    if (lastPos < 0)
      return -1;
    int pos3 = lastPos;
    // Part characters are optional. A single start character is already a complete identifier, and
    // the loop stops at the first failing call.
    while (true)
    {
      int next = __GENERATED_PEG__RULE__identifierPartCharacters__(pos3, text);
      if (next < 0)
        break;
      pos3 = next;
    }
    return pos3;
  }

  /// <summary>
  /// An identifier followed by any horizontal whitespace. Once the identifier matches, this cannot
  /// fail; the result lies past the trailing whitespace.
  /// </summary>
  private int __GENERATED_PEG__RULE__symbol__(int pos, string text)
  {
    int bodyEnd = __GENERATED_PEG__RULE__identifierBody__(pos, text);
    if (bodyEnd < 0)
      return -1;
    int lastPos = -1;
    int pos2 = bodyEnd;
    // Uses the same whitespace set as the else and endif keywords, so line endings stop the loop.
    while (true)
    {
      lastPos = pos2;
      if (pos2 >= text.Length)
        break;
      char ch = text[pos2];
      if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
            || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
        break;
      pos2++;
    }
    return lastPos;
  }

  /// <summary>
  /// Mirrors define with the five letters of undef: the S rule, a symbol, then the same
  /// line-ending, comment or end-of-text lookahead.
  /// </summary>
  private int __GENERATED_PEG__RULE__undefDirective__(int pos, string text)
  {
    char ch;
    int lastPos = -1;
    int pos2 = pos;
    if (pos2 + 5 <= text.Length && text[pos2] == 'u' && text[pos2 + 1] == 'n' && text[pos2 + 2] == 'd' && text[pos2 + 3] == 'e' && text[pos2 + 4] == 'f')
      lastPos = pos2 + 5;
    if (lastPos < 0)
      return -1;
    int spaceEnd = __GENERATED_PEG__RULE__S__(lastPos, text);
    if (spaceEnd < 0)
      return -1;
    int symbolEnd = __GENERATED_PEG__RULE__symbol__(spaceEnd, text);
    if (symbolEnd < 0)
      return -1;

    int endPos = -1;
    pos2 = symbolEnd;
    if (pos2 < text.Length)
    {
      ch = text[pos2];
      pos2++;
      if (ch == '\r')
      {
        endPos = pos2;
        if (pos2 < text.Length && text[pos2] == '\n')
          endPos = pos2 + 1;
      }
      else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
        endPos = pos2;
    }
    if (endPos < 0)
    {
      endPos = __GENERATED_PEG__RULE__comment__(symbolEnd, text);
      if (endPos < 0)
        endPos = symbolEnd < text.Length ? -1 : symbolEnd;
    }
    return endPos < 0 ? -1 : symbolEnd;
  }

  /// <summary>
  /// Matches a double-quoted name that stays on one line. For "\"a.cs\"" at 0, the opening quote
  /// gives 1, the scan stops at the closing quote at 5, and the result is 6.
  /// </summary>
  private int __GENERATED_PEG__RULE__fileName__(int pos, string text)
  {
    int lastPos = -1;
    int pos2 = pos;
    if (pos2 < text.Length && text[pos2] == '"')
      lastPos = pos2 + 1;
    if (lastPos < 0)
      return -1;

    int pos3 = lastPos;
    // Stops at a quote or any line ending. A backslash is an ordinary character here, so a quote
    // cannot be escaped.
    while (pos3 < text.Length)
    {
      char ch = text[pos3];
      if (ch == '\r' || ch == '\n' || ch == '"' || ch == '\u2028' || ch == '\u2029')
        break;
      pos3++;
    }

    // The scan must stop on a closing quote. Stopping at a line ending or the end of the text
    // makes the whole match fail.
    if (pos3 < text.Length && text[pos3] == '"')
      return pos3 + 1;
    return -1;
  }
}
}
