using Nemerle;
using Nemerle.Peg;
namespace CSharpParser
{
  public partial class PreParser
  {
    // regionDirective
    private int __GENERATED_PEG__RULE__regionDirective__(int pos, ref Directive result, string text)
    {
      // Cache hit: each rule remembers only one position. The ref result is assigned only when the
      // cached end is a success, so after a cached failure the caller's variable keeps whatever it
      // held before.
      if (__GENERATED_PEG__Memeoize_Pos__regionDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__regionDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__regionDirective__;
        return __GENERATED_PEG__Memeoize_End__regionDirective__;
      }
      __GENERATED_PEG__Memeoize_Pos__regionDirective__ = pos;

      NToken keyword = default(NToken);
      Nemerle.Core.option<string> messageOption = null;

      int keywordEnd = -1;
      // The length check guarantees six characters exist before the case-sensitive ordinal
      // compare. The keyword must be followed by S and a message, or by a line end, so
      // "#regionfoo" fails here and later falls through to invalidDirective.
      if (pos + 6 <= text.Length && string.CompareOrdinal(text, pos, "region", 0, 6) == 0)
        keywordEnd = pos + 6;

      int end = -1;
      if (keywordEnd >= 0)
      {
        keyword = new NToken(pos, keywordEnd);
        string messageText = null;
        int spaceEnd = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        // The message is read only if the S rule matches right after the keyword. If either fails,
        // the directive can still succeed with no message, as long as the keyword itself is
        // followed by a line end.
        int messageEnd = spaceEnd < 0 ? -1 : __GENERATED_PEG__RULE__message__(spaceEnd, ref messageText, text);
        int bodyEnd;
        if (messageEnd >= 0)
        {
          messageOption = new Nemerle.Core.option<string>.Some(messageText);
          bodyEnd = messageEnd;
        }
        else
        {
          // With no message, the body ends right after the keyword, so the line-end test below is
          // applied at keywordEnd.
          messageOption = Nemerle.Core.option<string>.None._N_constant_object;
          bodyEnd = keywordEnd;
        }
        // A line end is CR, LF, U+2028, U+2029, a position where the comment rule matches, or the
        // end of the text. It is tested but not consumed, so the line break stays in place for the
        // next directiveFromNewLine. The message rule stops at exactly these conditions, so after
        // a message this test always passes.
        bool atLineBreak = bodyEnd < text.Length
          && (text[bodyEnd] == '\r' || text[bodyEnd] == '\n' || text[bodyEnd] == '\u2028' || text[bodyEnd] == '\u2029');
        bool atLineEnd = atLineBreak || __GENERATED_PEG__RULE__comment__(bodyEnd, text) >= 0 || bodyEnd >= text.Length;
        end = atLineEnd ? bodyEnd : -1;
      }

      __GENERATED_PEG__Memeoize_End__regionDirective__ = end;
      if (end >= 0)
      {
        result = regionDirective(keyword, messageOption);
        // The location starts at the keyword, not at '#', and ends before the line break.
        result.Location = new Nemerle.Peg.Location(_parsingSource, keyword.StartPos, end);
        __GENERATED_PEG__Memeoize_Res__regionDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___regionDirective__ < pos)
      {
        __GENERATED_PEG__MaxRollback___regionDirective__ = pos;
      }
      return end;
    }

    // endregionDirective
    private int __GENERATED_PEG__RULE__endregionDirective__(int pos, ref Directive result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__endregionDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__endregionDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__endregionDirective__;
        return __GENERATED_PEG__Memeoize_End__endregionDirective__;
      }
      __GENERATED_PEG__Memeoize_Pos__endregionDirective__ = pos;

      NToken keyword = default(NToken);
      Nemerle.Core.option<string> messageOption = null;

      int keywordEnd = -1;
      // The check is the same as for region, with nine characters for "endregion". The directive
      // rule tries region first, but "endregion" does not begin with "region", so the order does
      // not matter here.
      if (pos + 9 <= text.Length && string.CompareOrdinal(text, pos, "endregion", 0, 9) == 0)
        keywordEnd = pos + 9;

      int end = -1;
      if (keywordEnd >= 0)
      {
        keyword = new NToken(pos, keywordEnd);
        string messageText = null;
        int spaceEnd = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        // A bare "#endregion" followed by a line end succeeds with None as its message.
        int messageEnd = spaceEnd < 0 ? -1 : __GENERATED_PEG__RULE__message__(spaceEnd, ref messageText, text);
        int bodyEnd;
        if (messageEnd >= 0)
        {
          messageOption = new Nemerle.Core.option<string>.Some(messageText);
          bodyEnd = messageEnd;
        }
        else
        {
          messageOption = Nemerle.Core.option<string>.None._N_constant_object;
          bodyEnd = keywordEnd;
        }
        bool atLineBreak = bodyEnd < text.Length
          && (text[bodyEnd] == '\r' || text[bodyEnd] == '\n' || text[bodyEnd] == '\u2028' || text[bodyEnd] == '\u2029');
        bool atLineEnd = atLineBreak || __GENERATED_PEG__RULE__comment__(bodyEnd, text) >= 0 || bodyEnd >= text.Length;
        end = atLineEnd ? bodyEnd : -1;
      }

      __GENERATED_PEG__Memeoize_End__endregionDirective__ = end;
      if (end >= 0)
      {
        result = endregionDirective(keyword, messageOption);
        result.Location = new Nemerle.Peg.Location(_parsingSource, keyword.StartPos, end);
        __GENERATED_PEG__Memeoize_Res__endregionDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___endregionDirective__ < pos)
      {
        __GENERATED_PEG__MaxRollback___endregionDirective__ = pos;
      }
      return end;
    }

    // pragmaDirective
    private int __GENERATED_PEG__RULE__pragmaDirective__(int pos, ref Directive result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__pragmaDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__pragmaDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__pragmaDirective__;
        return __GENERATED_PEG__Memeoize_End__pragmaDirective__;
      }
      __GENERATED_PEG__Memeoize_Pos__pragmaDirective__ = pos;

      NToken keyword = default(NToken);
      string messageText = null;

      int keywordEnd = -1;
      if (pos + 6 <= text.Length && string.CompareOrdinal(text, pos, "pragma", 0, 6) == 0)
        keywordEnd = pos + 6;

      int end = -1;
      if (keywordEnd >= 0)
      {
        keyword = new NToken(pos, keywordEnd);
        int spaceEnd = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        if (spaceEnd >= 0)
        {
          // The message rule cannot fail, so in practice the S match decides the outcome. The
          // message may be empty.
          int messageEnd = __GENERATED_PEG__RULE__message__(spaceEnd, ref messageText, text);
          if (messageEnd >= 0)
          {
            bool atLineBreak = messageEnd < text.Length
              && (text[messageEnd] == '\r' || text[messageEnd] == '\n' || text[messageEnd] == '\u2028' || text[messageEnd] == '\u2029');
            // This holds whenever message returned, because message only stops at a line end.
            bool atLineEnd = atLineBreak || __GENERATED_PEG__RULE__comment__(messageEnd, text) >= 0 || messageEnd >= text.Length;
            end = atLineEnd ? messageEnd : -1;
          }
        }
      }

      __GENERATED_PEG__Memeoize_End__pragmaDirective__ = end;
      if (end >= 0)
      {
        result = pragmaDirective(keyword, messageText);
        result.Location = new Nemerle.Peg.Location(_parsingSource, keyword.StartPos, end);
        __GENERATED_PEG__Memeoize_Res__pragmaDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___pragmaDirective__ < pos)
      {
        __GENERATED_PEG__MaxRollback___pragmaDirective__ = pos;
      }
      return end;
    }

    // message
    private int __GENERATED_PEG__RULE__message__(int pos, ref string result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__message__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__message__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__message__;
        return __GENERATED_PEG__Memeoize_End__message__;
      }
      __GENERATED_PEG__Memeoize_Pos__message__ = pos;

      // The scan consumes any character until a line break, a position where the comment rule
      // matches, or the end of the text. Example: from pos 0 in "Foo\r\n", current advances 0, 1,
      // 2 and stops at 3 on '\r', giving token (0,3). Trailing spaces before a comment stay part
      // of the message.
      int current = pos;
      while (true)
      {
        bool atLineBreak = current < text.Length
          && (text[current] == '\r' || text[current] == '\n' || text[current] == '\u2028' || text[current] == '\u2029');
        if (atLineBreak || __GENERATED_PEG__RULE__comment__(current, text) >= 0 || current >= text.Length)
          break;
        current++;
      }

      NToken token = new NToken(pos, current);
      // The end is never below pos. An immediate line end yields an empty token with end equal to
      // pos, which counts as a success.
      int end = current;

      __GENERATED_PEG__Memeoize_End__message__ = end;
      if (end >= 0)
      {
        result = message(token);
        __GENERATED_PEG__Memeoize_Res__message__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___message__ < pos)
      {
        __GENERATED_PEG__MaxRollback___message__ = pos;
      }
      return end;
    }

    // invalidDirective
    private int __GENERATED_PEG__RULE__invalidDirective__(int pos, ref Directive result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__invalidDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__invalidDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__invalidDirective__;
        return __GENERATED_PEG__Memeoize_End__invalidDirective__;
      }
      __GENERATED_PEG__Memeoize_Pos__invalidDirective__ = pos;

      string messageText = null;
      // The message is read from pos, right after '#' and any spaces, because an invalid directive
      // has no keyword.
      int messageEnd = __GENERATED_PEG__RULE__message__(pos, ref messageText, text);

      int end = -1;
      if (messageEnd >= 0)
      {
        bool atLineBreak = messageEnd < text.Length
          && (text[messageEnd] == '\r' || text[messageEnd] == '\n' || text[messageEnd] == '\u2028' || text[messageEnd] == '\u2029');
        bool atLineEnd = atLineBreak || __GENERATED_PEG__RULE__comment__(messageEnd, text) >= 0 || messageEnd >= text.Length;
        // The message always succeeds and always stops at a line end, so this rule accepts any
        // rest of line. That makes it the catch-all that must stay last in the directive order.
        end = atLineEnd ? messageEnd : -1;
      }

      __GENERATED_PEG__Memeoize_End__invalidDirective__ = end;
      if (end >= 0)
      {
        result = invalidDirective(messageText);
        // The location starts at pos because there is no keyword token to anchor it.
        result.Location = new Nemerle.Peg.Location(_parsingSource, pos, end);
        __GENERATED_PEG__Memeoize_Res__invalidDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___invalidDirective__ < pos)
      {
        __GENERATED_PEG__MaxRollback___invalidDirective__ = pos;
      }
      return end;
    }

    // directive
    private int __GENERATED_PEG__RULE__directive__(int pos, ref PreParseElement result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__directive__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__directive__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__directive__;
        return __GENERATED_PEG__Memeoize_End__directive__;
      }
      __GENERATED_PEG__Memeoize_Pos__directive__ = pos;

      NToken hash = default(NToken);
      Directive body = null;

      // Leading whitespace before '#' is skipped. The set is tab, vertical tab, form feed, space,
      // no-break space, and the listed Unicode space separators. Line breaks are not in the set,
      // so a directive cannot start on a later line.
      int hashPos = pos;
      while (hashPos < text.Length)
      {
        char ch = text[hashPos];
        bool isSpace = ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680'
          || ch == '\u180E' || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000';
        if (!isSpace)
          break;
        hashPos++;
      }

      int end = -1;
      // Without '#' the end stays -1 and the rule fails at pos.
      if (hashPos < text.Length && text[hashPos] == '#')
      {
        hash = new NToken(hashPos, hashPos + 1);
        // Whitespace between '#' and the directive name is allowed, so "#  region" parses like
        // "#region".
        int bodyPos = hashPos + 1;
        while (bodyPos < text.Length)
        {
          char ch = text[bodyPos];
          bool isSpace = ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680'
            || ch == '\u180E' || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000';
          if (!isSpace)
            break;
          bodyPos++;
        }

        // This is an ordered choice: the first alternative that matches wins. Each alternative
        // writes body only on success, so body holds the winner's value. invalidDirective comes
        // last because it matches any line, and any alternative placed after it would never be
        // reached.
        end = __GENERATED_PEG__RULE__ifDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__elifDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__elseDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__endifDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__defineDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__undefDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__lineNumberDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__lineHiddenDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__lineDefaultDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__errorDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__warningDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__regionDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__endregionDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__pragmaDirective__(bodyPos, ref body, text);
        if (end < 0) end = __GENERATED_PEG__RULE__invalidDirective__(bodyPos, ref body, text);
      }

      __GENERATED_PEG__Memeoize_End__directive__ = end;
      if (end >= 0)
      {
        result = directive(hash, body);
        // The element's location runs from '#' to the end of the body, so leading whitespace is
        // left out.
        result.Location = new Nemerle.Peg.Location(_parsingSource, hash.StartPos, body.EndPos);
        __GENERATED_PEG__Memeoize_Res__directive__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___directive__ < pos)
      {
        __GENERATED_PEG__MaxRollback___directive__ = pos;
      }
      return end;
    }

    // directiveFromNewLine
    private int __GENERATED_PEG__RULE__directiveFromNewLine__(int pos, ref PreParseElement result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__directiveFromNewLine__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__directiveFromNewLine__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__directiveFromNewLine__;
        return __GENERATED_PEG__Memeoize_End__directiveFromNewLine__;
      }
      __GENERATED_PEG__Memeoize_Pos__directiveFromNewLine__ = pos;

      NToken lineBreak = default(NToken);
      PreParseElement element = null;

      int lineEnd = -1;
      // Exactly one line break is consumed. CR followed by LF counts as one break of two
      // characters, while a lone CR, LF, U+2028 or U+2029 counts as one character. Example: for
      // "\r\n#endif" at pos 0, lineEnd is 2 and the directive is parsed from 2.
      if (pos < text.Length)
      {
        char ch = text[pos];
        if (ch == '\r')
          lineEnd = pos + 1 < text.Length && text[pos + 1] == '\n' ? pos + 2 : pos + 1;
        else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
          lineEnd = pos + 1;
      }

      int end = -1;
      if (lineEnd >= 0)
      {
        lineBreak = new NToken(pos, lineEnd);
        // The result ends where the directive ends, so the directive's own trailing line break is
        // left for the next call.
        end = __GENERATED_PEG__RULE__directive__(lineEnd, ref element, text);
      }

      __GENERATED_PEG__Memeoize_End__directiveFromNewLine__ = end;
      if (end >= 0)
      {
        // Unlike the directive rules, no Location is set on this result.
        result = directiveFromNewLine(lineBreak, element);
        __GENERATED_PEG__Memeoize_Res__directiveFromNewLine__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___directiveFromNewLine__ < pos)
      {
        __GENERATED_PEG__MaxRollback___directiveFromNewLine__ = pos;
      }
      return end;
    }

    // singleLineDocCommentPart
    private int __GENERATED_PEG__RULE__singleLineDocCommentPart__(int pos, ref Nemerle.Peg.Location result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__singleLineDocCommentPart__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__singleLineDocCommentPart__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__singleLineDocCommentPart__;
        return __GENERATED_PEG__Memeoize_End__singleLineDocCommentPart__;
      }
      __GENERATED_PEG__Memeoize_Pos__singleLineDocCommentPart__ = pos;

      NToken start = default(NToken);
      NToken body = default(NToken);

      int startEnd = -1;
      // Only an exact "///" starts a part. Once it is present the rule cannot fail, and the body
      // may be empty.
      if (pos + 3 <= text.Length && string.CompareOrdinal(text, pos, "///", 0, 3) == 0)
        startEnd = pos + 3;

      int end = -1;
      if (startEnd >= 0)
      {
        start = new NToken(pos, startEnd);
        int current = startEnd;
        // This loop stops only at CR, LF, U+2028, U+2029 or the end of the text. It does not
        // consult the comment rule, so everything after "///" up to the line break belongs to the
        // body.
        while (current < text.Length)
        {
          char ch = text[current];
          if (ch == '\r' || ch == '\n' || ch == '\u2028' || ch == '\u2029')
            break;
          current++;
        }
        body = new NToken(startEnd, current);
        // Example: for "/// x\n" at pos 0, startEnd is 3, the scan stops at 5 on '\n', the body is
        // (3,5), and the end is 5. The line break is left unconsumed.
        end = current;
      }

      __GENERATED_PEG__Memeoize_End__singleLineDocCommentPart__ = end;
      if (end >= 0)
      {
        // The value is a Location built from the "///" token and the body token, not a parsed
        // element.
        result = singleLineDocCommentPart(start, body);
        __GENERATED_PEG__Memeoize_Res__singleLineDocCommentPart__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___singleLineDocCommentPart__ < pos)
      {
        __GENERATED_PEG__MaxRollback___singleLineDocCommentPart__ = pos;
      }
      return end;
    }
  }
}
