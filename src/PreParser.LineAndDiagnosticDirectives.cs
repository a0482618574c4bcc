/*
 * Recognizes the quoted file name, `line` number, `line hidden`, `line default`, `error` and
 * `warning` preprocessor directive forms by scanning a string from a start position. Each rule
 * returns the end position it reached, or -1 on failure. Each rule keeps a one-entry cache of its
 * last start position, end and result, so a repeated call at the same position returns without
 * rescanning, while a call at a new position overwrites the entry. On success a rule builds its
 * value with the same-named builder method and, for directives, attaches a Location over
 * _parsingSource. On failure it raises its MaxRollback field to the furthest start position that
 * failed. The directive rules end by checking, without consuming it, that a line break, a
 * `comment` match or the end of text follows.
 */
using Nemerle.Core;
using Nemerle.Peg;

namespace CSharpParser
{
  public partial class PreParser
  {
    /// <summary>
    /// Matches a double-quoted name that must close on the same line; the body may be empty.
    /// Example: on `"a.cs"` at 0 the open quote ends at 1, the body scan stops at the quote at 5,
    /// and the rule returns 6.
    /// </summary>
    private int __GENERATED_PEG__RULE__fileName__(int pos, ref string result, string text)
    {
      // Rule: fileName = "\"" (!("\r" / "\n" / "\u2028" / "\u2029" / "\"") any)* "\"";
      NToken openQuote = default(NToken);
      NToken body = default(NToken);
      NToken closeQuote = default(NToken);

      // Cache hit for this exact start position: the stored end is returned as is, including a
      // cached -1 failure.
      if (__GENERATED_PEG__Memeoize_Pos__fileName__ == pos)
      {
        // On a cached failure `result` is left untouched, so callers must test the returned
        // position before using it.
        if (__GENERATED_PEG__Memeoize_End__fileName__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__fileName__;
        return __GENERATED_PEG__Memeoize_End__fileName__;
      }

      // The cache position is claimed before scanning, and the end and result fields are rewritten
      // below for this position in both outcomes.
      __GENERATED_PEG__Memeoize_Pos__fileName__ = pos;

      // -1 marks "no opening quote", which makes every later step skip and the rule fail.
      int openEnd = -1;
      if (pos < text.Length && text[pos] == '"')
        openEnd = pos + 1;

      if (openEnd >= 0)
        openQuote = new NToken(pos, openEnd);

      int endPos = -1;
      if (openEnd >= 0)
      {
        // The body stops at the first line-break character (CR, LF, U+2028, U+2029) or quote, or
        // at end of text.
        int bodyEnd = openEnd;
        while (bodyEnd < text.Length)
        {
          char ch = text[bodyEnd];
          if (ch == '\r' || ch == '\n' || ch == '\u2028' || ch == '\u2029' || ch == '"')
            break;
          bodyEnd++;
        }

        // Set even when no closing quote follows, but it is only passed on when the whole rule
        // matches.
        body = new NToken(openEnd, bodyEnd);

        // A body stopped by a line break or end of text has no closing quote, so endPos stays -1
        // and the rule fails.
        if (bodyEnd < text.Length && text[bodyEnd] == '"')
        {
          endPos = bodyEnd + 1;
          closeQuote = new NToken(bodyEnd, endPos);
        }
      }

      // Stored before the branch so that failures are cached too, and a retry at this position
      // fails without rescanning.
      __GENERATED_PEG__Memeoize_End__fileName__ = endPos;
      if (endPos >= 0)
      {
        result = fileName(openQuote, body, closeQuote);
        __GENERATED_PEG__Memeoize_Res__fileName__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___fileName__ < pos)
        __GENERATED_PEG__MaxRollback___fileName__ = pos;

      return endPos;
    }

    private int __GENERATED_PEG__RULE__lineNumberDirective__(int pos, ref Directive result, string text)
    {
      // Rule: lineNumberDirective = "line" S digit+ space* fileName? space* &(newLine / comment / !any);
      NToken keyword = default(NToken);
      NToken number = default(NToken);
      option<string> file = null;

      if (__GENERATED_PEG__Memeoize_Pos__lineNumberDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__lineNumberDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__lineNumberDirective__;
        return __GENERATED_PEG__Memeoize_End__lineNumberDirective__;
      }

      __GENERATED_PEG__Memeoize_Pos__lineNumberDirective__ = pos;

      // Ordinal, case-sensitive prefix test; the bounds check keeps CompareOrdinal within the text
      // near its end.
      int keywordEnd = pos + 4 <= text.Length && string.CompareOrdinal(text, pos, "line", 0, 4) == 0 ? pos + 4 : -1;
      if (keywordEnd >= 0)
        keyword = new NToken(pos, keywordEnd);

      int endPos = -1;
      if (keywordEnd >= 0)
      {
        // S returns the position after its match, or a negative value, which fails the whole
        // directive.
        int numberStart = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        if (numberStart >= 0)
        {
          int numberEnd = numberStart;
          while (numberEnd < text.Length && text[numberEnd] >= '0' && text[numberEnd] <= '9')
            numberEnd++;

          // At least one digit is required; `line` followed by anything else fails here, leaving
          // `hidden` and `default` to their own rules.
          if (numberEnd > numberStart)
          {
            number = new NToken(numberStart, numberEnd);

            // Skips tab, vertical tab, form feed, space and the listed Unicode space characters.
            // The same set is used by every whitespace loop in these rules.
            int fileStart = numberEnd;
            while (fileStart < text.Length)
            {
              char ch = text[fileStart];
              if (!(ch == '\t' || ch == '\u000B' || ch == '\u000C' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                    || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
                break;
              fileStart++;
            }

            string name = null;
            // The file name is optional: a failed match here does not fail the directive.
            int fileEnd = __GENERATED_PEG__RULE__fileName__(fileStart, ref name, text);
            int afterFile;
            if (fileEnd >= 0)
            {
              file = new option<string>.Some(name);
              afterFile = fileEnd;
            }
            else
            {
              // Without a file name, scanning resumes at fileStart; the next whitespace loop then
              // stops at once, since that whitespace was already skipped.
              file = option<string>.None._N_constant_object;
              afterFile = fileStart;
            }

            // Trailing whitespace is consumed and counted in endPos and in the Location span.
            int lineEnd = afterFile;
            while (lineEnd < text.Length)
            {
              char ch = text[lineEnd];
              if (!(ch == '\t' || ch == '\u000B' || ch == '\u000C' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                    || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
                break;
              lineEnd++;
            }

            // Lookahead only: the line break or comment is not consumed, so endPos stays at
            // lineEnd. Any other trailing character fails the directive.
            bool atLineEnd =
              (lineEnd < text.Length && (text[lineEnd] == '\r' || text[lineEnd] == '\n' || text[lineEnd] == '\u2028' || text[lineEnd] == '\u2029'))
              || __GENERATED_PEG__RULE__comment__(lineEnd, text) >= 0
              || lineEnd >= text.Length;

            if (atLineEnd)
              endPos = lineEnd;
          }
        }
      }

      __GENERATED_PEG__Memeoize_End__lineNumberDirective__ = endPos;
      if (endPos >= 0)
      {
        result = lineNumberDirective(keyword, number, file);
        // The span runs from the keyword to endPos, so it includes the number, the optional file
        // name and any trailing whitespace.
        result.Location = new Location(_parsingSource, keyword.StartPos, endPos);
        __GENERATED_PEG__Memeoize_Res__lineNumberDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___lineNumberDirective__ < pos)
        __GENERATED_PEG__MaxRollback___lineNumberDirective__ = pos;

      return endPos;
    }

    /// <summary>
    /// Same shape as the number form, but the word after S must be the exact ordinal text `hidden`.
    /// </summary>
    private int __GENERATED_PEG__RULE__lineHiddenDirective__(int pos, ref Directive result, string text)
    {
      // Rule: lineHiddenDirective = "line" S "hidden" space* &(newLine / comment / !any);
      NToken keyword = default(NToken);
      NToken hidden = default(NToken);

      if (__GENERATED_PEG__Memeoize_Pos__lineHiddenDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__lineHiddenDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__lineHiddenDirective__;
        return __GENERATED_PEG__Memeoize_End__lineHiddenDirective__;
      }

      __GENERATED_PEG__Memeoize_Pos__lineHiddenDirective__ = pos;

      int keywordEnd = pos + 4 <= text.Length && string.CompareOrdinal(text, pos, "line", 0, 4) == 0 ? pos + 4 : -1;
      if (keywordEnd >= 0)
        keyword = new NToken(pos, keywordEnd);

      int endPos = -1;
      if (keywordEnd >= 0)
      {
        int hiddenStart = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        if (hiddenStart >= 0)
        {
          // A prefix test, so `hiddenX` passes here and is then rejected by the end-of-line
          // lookahead below, unless `comment` matches at X.
          int hiddenEnd = hiddenStart + 6 <= text.Length && string.CompareOrdinal(text, hiddenStart, "hidden", 0, 6) == 0 ? hiddenStart + 6 : -1;
          if (hiddenEnd >= 0)
          {
            hidden = new NToken(hiddenStart, hiddenEnd);

            int lineEnd = hiddenEnd;
            while (lineEnd < text.Length)
            {
              char ch = text[lineEnd];
              if (!(ch == '\t' || ch == '\u000B' || ch == '\u000C' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                    || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
                break;
              lineEnd++;
            }

            // Line break, comment or end of text must follow the trailing whitespace, without
            // being consumed.
            bool atLineEnd =
              (lineEnd < text.Length && (text[lineEnd] == '\r' || text[lineEnd] == '\n' || text[lineEnd] == '\u2028' || text[lineEnd] == '\u2029'))
              || __GENERATED_PEG__RULE__comment__(lineEnd, text) >= 0
              || lineEnd >= text.Length;

            if (atLineEnd)
              endPos = lineEnd;
          }
        }
      }

      __GENERATED_PEG__Memeoize_End__lineHiddenDirective__ = endPos;
      if (endPos >= 0)
      {
        result = lineHiddenDirective(keyword, hidden);
        // The Location ends at the end of `hidden`, not at endPos, so trailing whitespace is
        // consumed but left out of the span.
        result.Location = new Location(_parsingSource, keyword.StartPos, hidden.EndPos);
        __GENERATED_PEG__Memeoize_Res__lineHiddenDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___lineHiddenDirective__ < pos)
        __GENERATED_PEG__MaxRollback___lineHiddenDirective__ = pos;

      return endPos;
    }

    /// <summary>
    /// Parses `line` S `default` with the same whitespace and end-of-line rules as the hidden form.
    /// </summary>
    private int __GENERATED_PEG__RULE__lineDefaultDirective__(int pos, ref Directive result, string text)
    {
      // Rule: lineDefaultDirective = "line" S "default" space* &(newLine / comment / !any);
      NToken keyword = default(NToken);
      NToken defaultToken = default(NToken);

      if (__GENERATED_PEG__Memeoize_Pos__lineDefaultDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__lineDefaultDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__lineDefaultDirective__;
        return __GENERATED_PEG__Memeoize_End__lineDefaultDirective__;
      }

      __GENERATED_PEG__Memeoize_Pos__lineDefaultDirective__ = pos;

      int keywordEnd = pos + 4 <= text.Length && string.CompareOrdinal(text, pos, "line", 0, 4) == 0 ? pos + 4 : -1;
      if (keywordEnd >= 0)
        keyword = new NToken(pos, keywordEnd);

      int endPos = -1;
      if (keywordEnd >= 0)
      {
        int defaultStart = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        if (defaultStart >= 0)
        {
          // Seven-character ordinal prefix match; the length guard prevents reading past the text.
          int defaultEnd = defaultStart + 7 <= text.Length && string.CompareOrdinal(text, defaultStart, "default", 0, 7) == 0 ? defaultStart + 7 : -1;
          if (defaultEnd >= 0)
          {
            defaultToken = new NToken(defaultStart, defaultEnd);

            int lineEnd = defaultEnd;
            while (lineEnd < text.Length)
            {
              char ch = text[lineEnd];
              if (!(ch == '\t' || ch == '\u000B' || ch == '\u000C' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                    || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
                break;
              lineEnd++;
            }

            bool atLineEnd =
              (lineEnd < text.Length && (text[lineEnd] == '\r' || text[lineEnd] == '\n' || text[lineEnd] == '\u2028' || text[lineEnd] == '\u2029'))
              || __GENERATED_PEG__RULE__comment__(lineEnd, text) >= 0
              || lineEnd >= text.Length;

            if (atLineEnd)
              endPos = lineEnd;
          }
        }
      }

      __GENERATED_PEG__Memeoize_End__lineDefaultDirective__ = endPos;
      if (endPos >= 0)
      {
        result = lineDefaultDirective(keyword, defaultToken);
        // As in the hidden form, the span stops at the end of `default` and excludes trailing
        // whitespace.
        result.Location = new Location(_parsingSource, keyword.StartPos, defaultToken.EndPos);
        __GENERATED_PEG__Memeoize_Res__lineDefaultDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___lineDefaultDirective__ < pos)
        __GENERATED_PEG__MaxRollback___lineDefaultDirective__ = pos;

      return endPos;
    }

    /// <summary>
    /// Parses `error` followed by an optional separator and message. No whitespace is skipped
    /// before the end check, so the directive ends either right after the message or right after
    /// the keyword.
    /// </summary>
    private int __GENERATED_PEG__RULE__errorDirective__(int pos, ref Directive result, string text)
    {
      // Rule: errorDirective = "error" (S message)? &(newLine / comment / !any);
      NToken keyword = default(NToken);
      option<string> message = null;

      if (__GENERATED_PEG__Memeoize_Pos__errorDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__errorDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__errorDirective__;
        return __GENERATED_PEG__Memeoize_End__errorDirective__;
      }

      __GENERATED_PEG__Memeoize_Pos__errorDirective__ = pos;

      int keywordEnd = pos + 5 <= text.Length && string.CompareOrdinal(text, pos, "error", 0, 5) == 0 ? pos + 5 : -1;
      if (keywordEnd >= 0)
        keyword = new NToken(pos, keywordEnd);

      int endPos = -1;
      if (keywordEnd >= 0)
      {
        string messageText = null;
        int messageStart = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        // When S fails, `message` is not attempted, and -1 selects the no-message branch.
        int messageEnd = messageStart < 0 ? -1 : __GENERATED_PEG__RULE__message__(messageStart, ref messageText, text);
        int lineEnd;
        if (messageEnd >= 0)
        {
          message = new option<string>.Some(messageText);
          lineEnd = messageEnd;
        }
        else
        {
          message = option<string>.None._N_constant_object;
          // Falling back to the keyword end means `error` directly followed by a line break yields
          // an empty option. If S matched but `message` failed, the separator is then not
          // consumed.
          lineEnd = keywordEnd;
        }

        // If neither the message path nor the bare keyword is followed by a line break, comment or
        // end of text, the rule fails with endPos -1.
        bool atLineEnd =
          (lineEnd < text.Length && (text[lineEnd] == '\r' || text[lineEnd] == '\n' || text[lineEnd] == '\u2028' || text[lineEnd] == '\u2029'))
          || __GENERATED_PEG__RULE__comment__(lineEnd, text) >= 0
          || lineEnd >= text.Length;

        if (atLineEnd)
          endPos = lineEnd;
      }

      __GENERATED_PEG__Memeoize_End__errorDirective__ = endPos;
      if (endPos >= 0)
      {
        result = errorDirective(keyword, message);
        // The span covers the keyword and, when present, the message.
        result.Location = new Location(_parsingSource, keyword.StartPos, endPos);
        __GENERATED_PEG__Memeoize_Res__errorDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___errorDirective__ < pos)
        __GENERATED_PEG__MaxRollback___errorDirective__ = pos;

      return endPos;
    }

    /// <summary>
    /// Identical to the error rule apart from the seven-character `warning` keyword and the builder
    /// that is called.
    /// </summary>
    private int __GENERATED_PEG__RULE__warningDirective__(int pos, ref Directive result, string text)
    {
      // Rule: warningDirective = "warning" (S message)? &(newLine / comment / !any);
      NToken keyword = default(NToken);
      option<string> message = null;

      if (__GENERATED_PEG__Memeoize_Pos__warningDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__warningDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__warningDirective__;
        return __GENERATED_PEG__Memeoize_End__warningDirective__;
      }

      __GENERATED_PEG__Memeoize_Pos__warningDirective__ = pos;

      int keywordEnd = pos + 7 <= text.Length && string.CompareOrdinal(text, pos, "warning", 0, 7) == 0 ? pos + 7 : -1;
      if (keywordEnd >= 0)
        keyword = new NToken(pos, keywordEnd);

      int endPos = -1;
      if (keywordEnd >= 0)
      {
        string messageText = null;
        int messageStart = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        // Same fallback as the error rule: a failed S or `message` leaves the end at the keyword
        // for the lookahead.
        int messageEnd = messageStart < 0 ? -1 : __GENERATED_PEG__RULE__message__(messageStart, ref messageText, text);
        int lineEnd;
        if (messageEnd >= 0)
        {
          message = new option<string>.Some(messageText);
          lineEnd = messageEnd;
        }
        else
        {
          message = option<string>.None._N_constant_object;
          lineEnd = keywordEnd;
        }

        bool atLineEnd =
          (lineEnd < text.Length && (text[lineEnd] == '\r' || text[lineEnd] == '\n' || text[lineEnd] == '\u2028' || text[lineEnd] == '\u2029'))
          || __GENERATED_PEG__RULE__comment__(lineEnd, text) >= 0
          || lineEnd >= text.Length;

        if (atLineEnd)
          endPos = lineEnd;
      }

      __GENERATED_PEG__Memeoize_End__warningDirective__ = endPos;
      if (endPos >= 0)
      {
        result = warningDirective(keyword, message);
        // The span runs from the keyword to the message end, or to the keyword end when there is
        // no message.
        result.Location = new Location(_parsingSource, keyword.StartPos, endPos);
        __GENERATED_PEG__Memeoize_Res__warningDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___warningDirective__ < pos)
        __GENERATED_PEG__MaxRollback___warningDirective__ = pos;

      return endPos;
    }
  }
}
