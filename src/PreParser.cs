#pragma warning disable 162

using Nemerle.Peg;
using System.Collections.Generic;

namespace CSharpParser
{
  public partial class PreParser
  {
    public Nemerle.Builtins.Tuple<int, List<int>> GetMaxRollbackPosAndIds()
    {
      // Reports the rule or rules whose failure got furthest into the text, so an error can point
      // at the deepest place parsing reached. Each rule is checked in turn: a later position
      // replaces the list, an equal one adds to it. Example: if comment stopped at 10 and
      // expression at 14, the result is (14, [33]); if both stopped at 14, it is (14, [12, 33]).
      var maxRollbackIds = new List<int>(42);
      // Starting below every real position means the first rule checked always takes over the
      // position, even when its value is zero.
      int maxRollbackPos = -1;
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___start__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___start__; maxRollbackIds.Clear(); }
      // A rule that never failed beyond position zero adds no id, so an input that fails at its
      // very start returns an empty list.
      if (__GENERATED_PEG__MaxRollback___start__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___start__)
        maxRollbackIds.Add(55);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___element__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___element__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___element__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___element__)
        maxRollbackIds.Add(54);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___comment__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___comment__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___comment__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___comment__)
        maxRollbackIds.Add(12);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___delimitedDocComment__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___delimitedDocComment__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___delimitedDocComment__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___delimitedDocComment__)
        maxRollbackIds.Add(15);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___docComment__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___docComment__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___docComment__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___docComment__)
        maxRollbackIds.Add(16);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___singleLineDocComment__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___singleLineDocComment__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___singleLineDocComment__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___singleLineDocComment__)
        maxRollbackIds.Add(14);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___singleLineDocCommentPart__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___singleLineDocCommentPart__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___singleLineDocCommentPart__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___singleLineDocCommentPart__)
        maxRollbackIds.Add(13);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___directiveFromNewLine__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___directiveFromNewLine__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___directiveFromNewLine__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___directiveFromNewLine__)
        maxRollbackIds.Add(52);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___directive__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___directive__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___directive__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___directive__)
        maxRollbackIds.Add(51);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___invalidDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___invalidDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___invalidDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___invalidDirective__)
        maxRollbackIds.Add(50);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___message__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___message__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___message__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___message__)
        maxRollbackIds.Add(34);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___pragmaDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___pragmaDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___pragmaDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___pragmaDirective__)
        maxRollbackIds.Add(49);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___endregionDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___endregionDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___endregionDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___endregionDirective__)
        maxRollbackIds.Add(48);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___regionDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___regionDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___regionDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___regionDirective__)
        maxRollbackIds.Add(47);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___warningDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___warningDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___warningDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___warningDirective__)
        maxRollbackIds.Add(46);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___errorDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___errorDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___errorDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___errorDirective__)
        maxRollbackIds.Add(45);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___lineDefaultDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___lineDefaultDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___lineDefaultDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___lineDefaultDirective__)
        maxRollbackIds.Add(43);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___lineHiddenDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___lineHiddenDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___lineHiddenDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___lineHiddenDirective__)
        maxRollbackIds.Add(44);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___lineNumberDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___lineNumberDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___lineNumberDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___lineNumberDirective__)
        maxRollbackIds.Add(42);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___fileName__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___fileName__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___fileName__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___fileName__)
        maxRollbackIds.Add(35);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___undefDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___undefDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___undefDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___undefDirective__)
        maxRollbackIds.Add(41);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___symbol__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___symbol__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___symbol__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___symbol__)
        maxRollbackIds.Add(25);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___defineDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___defineDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___defineDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___defineDirective__)
        maxRollbackIds.Add(40);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___endifDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___endifDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___endifDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___endifDirective__)
        maxRollbackIds.Add(39);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___elseDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___elseDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___elseDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___elseDirective__)
        maxRollbackIds.Add(38);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___elifDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___elifDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___elifDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___elifDirective__)
        maxRollbackIds.Add(37);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___expression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___expression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___expression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___expression__)
        maxRollbackIds.Add(33);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___orExpression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___orExpression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___orExpression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___orExpression__)
        maxRollbackIds.Add(32);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___andExpression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___andExpression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___andExpression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___andExpression__)
        maxRollbackIds.Add(31);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___equalityExpression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___equalityExpression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___equalityExpression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___equalityExpression__)
        maxRollbackIds.Add(30);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___unaryExpression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___unaryExpression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___unaryExpression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___unaryExpression__)
        maxRollbackIds.Add(29);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___primaryExpression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___primaryExpression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___primaryExpression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___primaryExpression__)
        maxRollbackIds.Add(28);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___braceExpression__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___braceExpression__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___braceExpression__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___braceExpression__)
        maxRollbackIds.Add(27);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___boolLiteral__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___boolLiteral__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___boolLiteral__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___boolLiteral__)
        maxRollbackIds.Add(26);
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___ifDirective__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___ifDirective__; maxRollbackIds.Clear(); }
      if (__GENERATED_PEG__MaxRollback___ifDirective__ > 0 && maxRollbackPos == __GENERATED_PEG__MaxRollback___ifDirective__)
        maxRollbackIds.Add(36);
      // The list order follows the order of the checks above, not the id numbers.
      return new Nemerle.Builtins.Tuple<int, List<int>>(maxRollbackPos, maxRollbackIds);
    }

    /// <summary>
    /// Matches "if", required space, a condition, and then a line break, a comment or the end of
    /// text. The terminator is only looked at: the returned end is the end of the condition, so the
    /// caller still sees the line break or comment. Returns -1 on failure and leaves result
    /// untouched.
    /// </summary>
    private int __GENERATED_PEG__RULE__ifDirective__(int pos, ref Directive result, string text)
    {
      // One-entry memo per rule: a second call at the same position returns the stored end, and
      // the stored result only if that end marks a success. A call at any other position
      // overwrites the memo.
      if (__GENERATED_PEG__Memeoize_Pos__ifDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__ifDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__ifDirective__;
        return __GENERATED_PEG__Memeoize_End__ifDirective__;
      }
      // The position is stored before parsing, so the end and result written below must always
      // belong to this position.
      __GENERATED_PEG__Memeoize_Pos__ifDirective__ = pos;

      NToken ifToken = default(NToken);
      DirectiveExpression condition = null;

      int keywordEnd = -1;
      // The check reads two characters, so it needs pos + 1 inside the text; "if" at the very end
      // of the text has nothing after it and fails on the space rule that follows.
      if (pos + 1 < text.Length && text[pos] == 'i' && text[pos + 1] == 'f')
        keywordEnd = pos + 2;

      int pos1 = -1;
      if (keywordEnd >= 0)
      {
        ifToken = new NToken(pos, keywordEnd);
        int afterSpace = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        if (afterSpace >= 0)
        {
          int exprEnd = __GENERATED_PEG__RULE__expression__(afterSpace, ref condition, text);
          if (exprEnd >= 0)
          {
            int lookahead = -1;
            if (exprEnd < text.Length)
            {
              char ch = text[exprEnd];
              // A "\r\n" pair is taken as one line break. The value is only a test for success and
              // never becomes the returned end.
              if (ch == '\r')
                lookahead = (exprEnd + 1 < text.Length && text[exprEnd + 1] == '\n') ? exprEnd + 2 : exprEnd + 1;
              else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
                lookahead = exprEnd + 1;
            }
            // When no line break follows, a comment right after the condition is also accepted as
            // the end of the directive.
            if (lookahead < 0)
              lookahead = __GENERATED_PEG__RULE__comment__(exprEnd, text);
            // Ending the text right after the condition counts as a valid end, since no further
            // character can be read there.
            if (lookahead < 0 && exprEnd >= text.Length)
              lookahead = exprEnd;
            if (lookahead >= 0)
              pos1 = exprEnd;
          }
        }
      }

      // A failure is stored too, so a repeat attempt at this position returns -1 at once without
      // matching again.
      __GENERATED_PEG__Memeoize_End__ifDirective__ = pos1;
      if (pos1 >= 0)
      {
        result = ifDirective(ifToken, condition);
        // The location spans from the "i" of "if" to the end of the condition, leaving out the
        // trailing line break or comment.
        result.Location = new Location(_parsingSource, ifToken.StartPos, pos1);
        __GENERATED_PEG__Memeoize_Res__ifDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___ifDirective__ < pos)
        __GENERATED_PEG__MaxRollback___ifDirective__ = pos;
      return pos1;
    }

    /// <summary>
    /// Matches "true" or "false" and then the S rule. Both characters and the rule must match; a
    /// literal at the very end of the text still goes through S. A word that merely starts with
    /// "true" is not rejected here, only by what S accepts next.
    /// </summary>
    private int __GENERATED_PEG__RULE__boolLiteral__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__boolLiteral__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__boolLiteral__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__boolLiteral__;
        return __GENERATED_PEG__Memeoize_End__boolLiteral__;
      }
      __GENERATED_PEG__Memeoize_Pos__boolLiteral__ = pos;

      NToken literalToken = default(NToken);

      int literalEnd = -1;
      // "true" is tried before "false"; the two share no first letter, so the order does not
      // change which one matches.
      if (pos + 3 < text.Length && text[pos] == 't' && text[pos + 1] == 'r' && text[pos + 2] == 'u' && text[pos + 3] == 'e')
        literalEnd = pos + 4;
      else if (pos + 4 < text.Length && text[pos] == 'f' && text[pos + 1] == 'a' && text[pos + 2] == 'l' && text[pos + 3] == 's' && text[pos + 4] == 'e')
        literalEnd = pos + 5;

      if (literalEnd >= 0)
        literalToken = new NToken(pos, literalEnd);

      // The returned end follows any space S consumes, so the literal token is kept separately to
      // hold only the word itself.
      int pos1 = literalEnd < 0 ? -1 : __GENERATED_PEG__RULE__S__(literalEnd, text);

      __GENERATED_PEG__Memeoize_End__boolLiteral__ = pos1;
      if (pos1 >= 0)
      {
        result = boolLiteral(literalToken);
        __GENERATED_PEG__Memeoize_Res__boolLiteral__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___boolLiteral__ < pos)
        __GENERATED_PEG__MaxRollback___boolLiteral__ = pos;
      return pos1;
    }

    /// <summary>
    /// Matches "(", optional spaces, a condition, ")" and optional trailing spaces. Returns the
    /// position after that trailing space, or -1 when the opening or closing bracket or the inner
    /// condition is missing.
    /// </summary>
    private int __GENERATED_PEG__RULE__braceExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__braceExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__braceExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__braceExpression__;
        return __GENERATED_PEG__Memeoize_End__braceExpression__;
      }
      __GENERATED_PEG__Memeoize_Pos__braceExpression__ = pos;

      NToken openToken = default(NToken);
      DirectiveExpression expr = null;
      NToken closeToken = default(NToken);

      int openEnd = (pos < text.Length && text[pos] == '(') ? pos + 1 : -1;
      if (openEnd >= 0)
        openToken = new NToken(pos, openEnd);

      int pos1 = -1;
      if (openEnd >= 0)
      {
        int exprStart = openEnd;
        // These are the tab, vertical tab, form feed and Unicode space characters; line breaks are
        // not among them, so a bracket cannot span lines.
        while (exprStart < text.Length)
        {
          char ch = text[exprStart];
          if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
            break;
          exprStart++;
        }

        // The inner condition is parsed with the full expression rule, so brackets can nest. The
        // memo of each rule keeps one position only, so nested calls overwrite each other's
        // entries.
        int exprEnd = __GENERATED_PEG__RULE__expression__(exprStart, ref expr, text);
        if (exprEnd >= 0)
        {
          // The closing bracket has to follow the condition directly; any space before it has to
          // be consumed by the condition itself.
          int closeEnd = (exprEnd < text.Length && text[exprEnd] == ')') ? exprEnd + 1 : -1;
          if (closeEnd >= 0)
          {
            closeToken = new NToken(exprEnd, closeEnd);
            int end = closeEnd;
            while (end < text.Length)
            {
              char ch = text[end];
              if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                    || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
                break;
              end++;
            }
            pos1 = end;
          }
        }
      }

      __GENERATED_PEG__Memeoize_End__braceExpression__ = pos1;
      if (pos1 >= 0)
      {
        result = braceExpression(openToken, expr, closeToken);
        __GENERATED_PEG__Memeoize_Res__braceExpression__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___braceExpression__ < pos)
        __GENERATED_PEG__MaxRollback___braceExpression__ = pos;
      return pos1;
    }

    /// <summary>
    /// Tries, in this order, a bool literal, a symbol and a bracketed condition, and takes the
    /// first that matches. "true" and "false" are tried before symbol so they become literals and
    /// not symbol names.
    /// </summary>
    private int __GENERATED_PEG__RULE__primaryExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__primaryExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__primaryExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__primaryExpression__;
        return __GENERATED_PEG__Memeoize_End__primaryExpression__;
      }
      __GENERATED_PEG__Memeoize_Pos__primaryExpression__ = pos;

      // A failing alternative can write to inner before giving up; only the value from the
      // successful alternative is wrapped.
      DirectiveExpression inner = null;
      int pos1 = __GENERATED_PEG__RULE__boolLiteral__(pos, ref inner, text);
      if (pos1 < 0)
      {
        pos1 = __GENERATED_PEG__RULE__symbol__(pos, ref inner, text);
        if (pos1 < 0)
          pos1 = __GENERATED_PEG__RULE__braceExpression__(pos, ref inner, text);
      }

      __GENERATED_PEG__Memeoize_End__primaryExpression__ = pos1;
      if (pos1 >= 0)
      {
        result = primaryExpression(inner);
        __GENERATED_PEG__Memeoize_Res__primaryExpression__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___primaryExpression__ < pos)
        __GENERATED_PEG__MaxRollback___primaryExpression__ = pos;
      return pos1;
    }

    /// <summary>
    /// Reads any number of "!" each followed by optional spaces, then one primary expression. With
    /// no "!" the operator list is empty and the result still goes through unaryExpression.
    /// Example: "! !x" gives two operator tokens and the operand x.
    /// </summary>
    private int __GENERATED_PEG__RULE__unaryExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__unaryExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__unaryExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__unaryExpression__;
        return __GENERATED_PEG__Memeoize_End__unaryExpression__;
      }
      __GENERATED_PEG__Memeoize_Pos__unaryExpression__ = pos;

      var operators = new List<NToken>();
      DirectiveExpression operand = null;
      NToken opToken = default(NToken);

      int current = pos;
      // The loop always ends, since every turn moves current past at least one "!".
      while (true)
      {
        int opEnd = (current < text.Length && text[current] == '!') ? current + 1 : -1;
        if (opEnd < 0)
          break;
        opToken = new NToken(current, opEnd);

        int next = opEnd;
        while (next < text.Length)
        {
          char ch = text[next];
          if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
            break;
          next++;
        }

        operators.Add(opToken);
        current = next;
      }

      // The memo is checked against the start before the "!" prefix, while the operand starts
      // after it. A failing operand fails the whole rule even when "!" was read.
      int pos1 = __GENERATED_PEG__RULE__primaryExpression__(current, ref operand, text);

      __GENERATED_PEG__Memeoize_End__unaryExpression__ = pos1;
      if (pos1 >= 0)
      {
        result = unaryExpression(operators, operand);
        __GENERATED_PEG__Memeoize_Res__unaryExpression__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___unaryExpression__ < pos)
        __GENERATED_PEG__MaxRollback___unaryExpression__ = pos;
      return pos1;
    }

    /// <summary>
    /// Parses one unary expression and then any number of "==" or "!=" operators, each with its
    /// right operand, into a list. Example: "a == b != c" gives condition a and the pairs (==, b)
    /// and (!=, c), in source order.
    /// </summary>
    private int __GENERATED_PEG__RULE__equalityExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__equalityExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__equalityExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__equalityExpression__;
        return __GENERATED_PEG__Memeoize_End__equalityExpression__;
      }
      __GENERATED_PEG__Memeoize_Pos__equalityExpression__ = pos;

      DirectiveExpression condition = null;
      List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>> conditions = null;

      int pos1;
      // A failing first operand fails the whole rule; an empty list, by contrast, means one
      // operand and no comparison.
      int first = __GENERATED_PEG__RULE__unaryExpression__(pos, ref condition, text);
      if (first >= 0)
      {
        conditions = new List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>>();
        NToken op = default(NToken);
        DirectiveExpression condition2 = null;
        int current = first;
        while (true)
        {
          int opEnd = -1;
          // The character before "=" is read as either "!" or "=", so "!=" and "==" are the only
          // operators that match. Both characters need to be inside the text.
          if (current + 1 < text.Length && (text[current] == '!' || text[current] == '=') && text[current + 1] == '=')
            opEnd = current + 2;
          if (opEnd < 0)
            break;
          op = new NToken(current, opEnd);

          int operandStart = opEnd;
          while (operandStart < text.Length)
          {
            char ch = text[operandStart];
            if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                  || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
              break;
            operandStart++;
          }

          int next = __GENERATED_PEG__RULE__unaryExpression__(operandStart, ref condition2, text);
          // When no operand follows an operator, the loop stops and the end falls back to just
          // before that operator, so the rule still succeeds with the pairs read so far.
          if (next < 0)
            break;
          conditions.Add(new Nemerle.Builtins.Tuple<NToken, DirectiveExpression>(op, condition2));
          current = next;
        }
        // current only moves after a complete operator and operand pair, so it never ends in the
        // middle of a comparison.
        pos1 = current;
      }
      else
        pos1 = -1;

      __GENERATED_PEG__Memeoize_End__equalityExpression__ = pos1;
      if (pos1 >= 0)
      {
        result = equalityExpression(condition, conditions);
        __GENERATED_PEG__Memeoize_Res__equalityExpression__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___equalityExpression__ < pos)
        __GENERATED_PEG__MaxRollback___equalityExpression__ = pos;
      return pos1;
    }
  }
}
