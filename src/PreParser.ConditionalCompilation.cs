/*
 * Parses the conditional-compilation part of preprocessor directive lines: boolean expressions
 * built from || and && over equality operands, and the elif, else, endif, define and undef
 * directives. Each rule method takes a start position and the text, returns the end of its match
 * or -1 on failure, and sets its ref result only on success. expression wraps orExpression, which
 * chains andExpression operands, which in turn chain equalityExpression operands, so && binds
 * tighter than ||. The directive rules match a keyword and an operand, then require a line break,
 * a comment or the end of text to follow without consuming it. Every rule keeps a one-entry cache
 * in its Memeoize fields keyed on the last start position, and records in its MaxRollback field
 * the largest position at which it failed.
 */
namespace CSharpParser {
  public partial class PreParser {
    /// <summary>
    /// Matches equalityExpression followed by any number of &amp;&amp; equalityExpression pairs,
    /// and returns the end of the last operand that matched.
    /// </summary>
    private int __GENERATED_PEG__RULE__andExpression__(int pos, ref DirectiveExpression result, string text)
    {
      char __c = '\0';
      DirectiveExpression first = null;
      System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, DirectiveExpression>> rest = null;
      int __GENERATED_PEG__Result;
      // A repeat call at the same start position returns the cached end, possibly -1, and sets
      // result from the cache only if that end is a success. The cache holds just one position, so
      // calls at alternating positions recompute each time.
      if (__GENERATED_PEG__Memeoize_Pos__andExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__andExpression__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__andExpression__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__andExpression__;
      }
      else
      {
        int __res;
        // The first operand is required; if it fails, the rule returns -1 and rest stays null.
        int __firstEnd = __GENERATED_PEG__RULE__equalityExpression__(pos, ref first, text);
        if (__firstEnd >= 0)
        {
          // rest starts empty, so an expression with no && still succeeds and passes an empty list
          // to andExpression.
          rest = new System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, DirectiveExpression>>();
          Nemerle.Peg.NToken __separator = default(Nemerle.Peg.NToken);
          DirectiveExpression __elem = null;
          int __rep_Pos = __firstEnd;
          while (true)
          {
            int __opEnd = -1;
            // The operator is tested exactly at __rep_Pos, with no whitespace skipped before it,
            // and both characters must be '&'; a single '&' ends the loop. For example, if the
            // first operand ends at 2 and text[2] and text[3] are both '&', __opEnd becomes 4.
            if (__rep_Pos + 1 < text.Length && text[__rep_Pos] == '&' && text[__rep_Pos + 1] == '&')
            {
              __opEnd = __rep_Pos + 2;
            }
            if (__opEnd >= 0)
            {
              // __separator is overwritten on each pass and used only when the operand after it
              // also matches.
              __separator = new Nemerle.Peg.NToken(__rep_Pos, __opEnd);
            }
            int __loop_Pos;
            if (__opEnd >= 0)
            {
              int __afterWs = __opEnd;
              for (; __afterWs < text.Length; ++__afterWs)
              {
                __c = text[__afterWs];
                // Skips only horizontal whitespace after the operator. Carriage return, line feed
                // and the Unicode line and paragraph separators are not in this set, so the skip
                // stops at the end of the directive line.
                if (!(__c == '\t' || __c == '\v' || __c == '\f' || __c == ' ' || __c == '\u00a0' || __c == '\u1680' || __c == '\u180e' || (__c >= '\u2000' && __c <= '\u200a') || __c == '\u202f' || __c == '\u205f' || __c == '\u3000'))
                {
                  break;
                }
              }
              __loop_Pos = __GENERATED_PEG__RULE__equalityExpression__(__afterWs, ref __elem, text);
            }
            else
            {
              __loop_Pos = -1;
            }
            // If && is present but no operand follows it, the loop stops with __rep_Pos still
            // before the operator. The && is then left unconsumed, and the pairs already collected
            // stand.
            if (__loop_Pos < 0)
            {
              break;
            }
            // The pair is added only after its operand has succeeded, so a dangling operator never
            // reaches rest.
            rest.Add(new Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, DirectiveExpression>(__separator, __elem));
            __rep_Pos = __loop_Pos;
          }
          __res = __rep_Pos;
        }
        else
        {
          __res = -1;
        }
        // The cache is written after the operand calls return, and a failure is stored as -1, so a
        // retry at the same position fails at once.
        __GENERATED_PEG__Memeoize_Pos__andExpression__ = pos;
        __GENERATED_PEG__Memeoize_End__andExpression__ = __res;
        if (__res >= 0)
        {
          // The node is built only on success; on failure, result keeps whatever the caller passed
          // in.
          result = andExpression(first, rest);
          __GENERATED_PEG__Memeoize_Res__andExpression__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___andExpression__ < pos)
        {
          // Keeps the largest start position at which this rule has failed; the value never moves
          // backwards.
          __GENERATED_PEG__MaxRollback___andExpression__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Has the same shape as andExpression, but with || as the separator and andExpression as the
    /// operand. This nesting gives &amp;&amp; the higher precedence: in A || B &amp;&amp; C, the
    /// second or-operand is the whole of B &amp;&amp; C.
    /// </summary>
    private int __GENERATED_PEG__RULE__orExpression__(int pos, ref DirectiveExpression result, string text)
    {
      char __c = '\0';
      DirectiveExpression first = null;
      System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, DirectiveExpression>> rest = null;
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__orExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__orExpression__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__orExpression__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__orExpression__;
      }
      else
      {
        int __res;
        // The first andExpression is required; without it the rule fails with -1 and no node is
        // built.
        int __firstEnd = __GENERATED_PEG__RULE__andExpression__(pos, ref first, text);
        if (__firstEnd >= 0)
        {
          rest = new System.Collections.Generic.List<Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, DirectiveExpression>>();
          Nemerle.Peg.NToken __separator = default(Nemerle.Peg.NToken);
          DirectiveExpression __elem = null;
          int __rep_Pos = __firstEnd;
          while (true)
          {
            int __opEnd = -1;
            // Both characters must be '|'; a lone '|' stops the chain, and as with &&, no
            // whitespace is skipped before the operator.
            if (__rep_Pos + 1 < text.Length && text[__rep_Pos] == '|' && text[__rep_Pos + 1] == '|')
            {
              __opEnd = __rep_Pos + 2;
            }
            if (__opEnd >= 0)
            {
              __separator = new Nemerle.Peg.NToken(__rep_Pos, __opEnd);
            }
            int __loop_Pos;
            if (__opEnd >= 0)
            {
              int __afterWs = __opEnd;
              for (; __afterWs < text.Length; ++__afterWs)
              {
                __c = text[__afterWs];
                if (!(__c == '\t' || __c == '\v' || __c == '\f' || __c == ' ' || __c == '\u00a0' || __c == '\u1680' || __c == '\u180e' || (__c >= '\u2000' && __c <= '\u200a') || __c == '\u202f' || __c == '\u205f' || __c == '\u3000'))
                {
                  break;
                }
              }
              __loop_Pos = __GENERATED_PEG__RULE__andExpression__(__afterWs, ref __elem, text);
            }
            else
            {
              __loop_Pos = -1;
            }
            // A trailing || with no valid andExpression after it is left unconsumed, and the match
            // ends at the last complete operand.
            if (__loop_Pos < 0)
            {
              break;
            }
            rest.Add(new Nemerle.Builtins.Tuple<Nemerle.Peg.NToken, DirectiveExpression>(__separator, __elem));
            __rep_Pos = __loop_Pos;
          }
          __res = __rep_Pos;
        }
        else
        {
          __res = -1;
        }
        __GENERATED_PEG__Memeoize_Pos__orExpression__ = pos;
        __GENERATED_PEG__Memeoize_End__orExpression__ = __res;
        if (__res >= 0)
        {
          // orExpression receives the first operand and the (operator token, operand) pairs in
          // source order, with an empty list when there was no ||.
          result = orExpression(first, rest);
          __GENERATED_PEG__Memeoize_Res__orExpression__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___orExpression__ < pos)
        {
          __GENERATED_PEG__MaxRollback___orExpression__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Matches orExpression and then skips trailing horizontal whitespace, so the returned end sits
    /// on whatever follows the expression.
    /// </summary>
    private int __GENERATED_PEG__RULE__expression__(int pos, ref DirectiveExpression result, string text)
    {
      char __c = '\0';
      DirectiveExpression __e = null;
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__expression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__expression__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__expression__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__expression__;
      }
      else
      {
        int __orEnd = __GENERATED_PEG__RULE__orExpression__(pos, ref __e, text);
        int __res;
        if (__orEnd >= 0)
        {
          // The whitespace counts toward the match but not toward any node, which lets callers
          // test the terminator directly. For text "A  \n", if orExpression ends at 1, the loop
          // stops at the line feed and __res is 3.
          int __afterWs = __orEnd;
          for (; __afterWs < text.Length; ++__afterWs)
          {
            __c = text[__afterWs];
            if (!(__c == '\t' || __c == '\v' || __c == '\f' || __c == ' ' || __c == '\u00a0' || __c == '\u1680' || __c == '\u180e' || (__c >= '\u2000' && __c <= '\u200a') || __c == '\u202f' || __c == '\u205f' || __c == '\u3000'))
            {
              break;
            }
          }
          __res = __afterWs;
        }
        else
        {
          __res = -1;
        }
        __GENERATED_PEG__Memeoize_Pos__expression__ = pos;
        __GENERATED_PEG__Memeoize_End__expression__ = __res;
        if (__res >= 0)
        {
          result = expression(__e);
          __GENERATED_PEG__Memeoize_Res__expression__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___expression__ < pos)
        {
          __GENERATED_PEG__MaxRollback___expression__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Matches the keyword elif, the S rule and an expression, then checks, without consuming it,
    /// that a line break, a comment or the end of text comes next.
    /// </summary>
    private int __GENERATED_PEG__RULE__elifDirective__(int pos, ref Directive result, string text)
    {
      char __c = '\0';
      Nemerle.Peg.NToken __start = default(Nemerle.Peg.NToken);
      DirectiveExpression __expr = null;
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__elifDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__elifDirective__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__elifDirective__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__elifDirective__;
      }
      else
      {
        __GENERATED_PEG__Memeoize_Pos__elifDirective__ = pos;
        int __keywordEnd = -1;
        // The length test keeps the four index reads inside text. The keyword is compared
        // case-sensitively and as a prefix, so whether it stands alone is left to S.
        if (pos + 4 <= text.Length && text[pos] == 'e' && text[pos + 1] == 'l' && text[pos + 2] == 'i' && text[pos + 3] == 'f')
        {
          __keywordEnd = pos + 4;
        }
        if (__keywordEnd >= 0)
        {
          __start = new Nemerle.Peg.NToken(pos, __keywordEnd);
        }
        int __res = -1;
        if (__keywordEnd >= 0)
        {
          // S must succeed after the keyword: a -1 here fails the directive, and its end is where
          // the expression starts.
          int __spaceEnd = __GENERATED_PEG__RULE__S__(__keywordEnd, text);
          if (__spaceEnd >= 0)
          {
            // expression has already skipped trailing whitespace, so __exprEnd sits on the
            // character tested as the terminator.
            int __exprEnd = __GENERATED_PEG__RULE__expression__(__spaceEnd, ref __expr, text);
            if (__exprEnd >= 0)
            {
              // Accepts CR, LF, CR LF, U+2028 or U+2029 at __exprEnd. The extra step over LF after
              // CR only changes __lineEnd, and that value is later used only for its sign.
              int __lineEnd = -1;
              if (__exprEnd < text.Length)
              {
                __c = text[__exprEnd];
                if (__c == '\r')
                {
                  __lineEnd = __exprEnd + 1;
                  if (__lineEnd < text.Length && text[__lineEnd] == '\n')
                  {
                    __lineEnd = __lineEnd + 1;
                  }
                }
                else if (__c == '\n' || __c == '\u2028' || __c == '\u2029')
                {
                  __lineEnd = __exprEnd + 1;
                }
              }
              int __lookahead;
              // With no line break, a comment at __exprEnd also ends the directive. Failing both,
              // the match holds only at the very end of text, so any other character after the
              // expression fails the whole directive.
              if (__lineEnd < 0)
              {
                int __commentEnd = __GENERATED_PEG__RULE__comment__(__exprEnd, text);
                if (__commentEnd < 0)
                {
                  __lookahead = __exprEnd < text.Length ? -1 : __exprEnd;
                }
                else
                {
                  __lookahead = __commentEnd;
                }
              }
              else
              {
                __lookahead = __lineEnd;
              }
              // The returned end is __exprEnd, before the line break or comment, so the caller
              // still sees the terminator.
              __res = __lookahead < 0 ? -1 : __exprEnd;
            }
          }
        }
        __GENERATED_PEG__Memeoize_End__elifDirective__ = __res;
        if (__res >= 0)
        {
          result = elifDirective(__start, __expr);
          // The location runs from the keyword start to __res, covering the expression and its
          // trailing whitespace.
          result.Location = new Nemerle.Peg.Location(_parsingSource, __start.StartPos, __res);
          __GENERATED_PEG__Memeoize_Res__elifDirective__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___elifDirective__ < pos)
        {
          __GENERATED_PEG__MaxRollback___elifDirective__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Matches the keyword else, optional horizontal whitespace, and the same line-break, comment
    /// or end-of-text check as elif, with no operand.
    /// </summary>
    private int __GENERATED_PEG__RULE__elseDirective__(int pos, ref Directive result, string text)
    {
      char __c = '\0';
      Nemerle.Peg.NToken __start = default(Nemerle.Peg.NToken);
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__elseDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__elseDirective__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__elseDirective__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__elseDirective__;
      }
      else
      {
        __GENERATED_PEG__Memeoize_Pos__elseDirective__ = pos;
        int __keywordEnd = -1;
        // For "elsewhere", the keyword still matches, but the check at 'w' finds no line break, so
        // the rule fails unless comment matches there.
        if (pos + 4 <= text.Length && text[pos] == 'e' && text[pos + 1] == 'l' && text[pos + 2] == 's' && text[pos + 3] == 'e')
        {
          __keywordEnd = pos + 4;
        }
        if (__keywordEnd >= 0)
        {
          __start = new Nemerle.Peg.NToken(pos, __keywordEnd);
        }
        int __res = -1;
        if (__keywordEnd >= 0)
        {
          int __afterWs = __keywordEnd;
          for (; __afterWs < text.Length; ++__afterWs)
          {
            __c = text[__afterWs];
            if (!(__c == '\t' || __c == '\v' || __c == '\f' || __c == ' ' || __c == '\u00a0' || __c == '\u1680' || __c == '\u180e' || (__c >= '\u2000' && __c <= '\u200a') || __c == '\u202f' || __c == '\u205f' || __c == '\u3000'))
            {
              break;
            }
          }
          // For "else \r\n", __afterWs is 5 and text[5] is CR, so __lineEnd becomes 7 after the
          // LF, and the rule returns 5.
          int __lineEnd = -1;
          if (__afterWs < text.Length)
          {
            __c = text[__afterWs];
            if (__c == '\r')
            {
              __lineEnd = __afterWs + 1;
              if (__lineEnd < text.Length && text[__lineEnd] == '\n')
              {
                __lineEnd = __lineEnd + 1;
              }
            }
            else if (__c == '\n' || __c == '\u2028' || __c == '\u2029')
            {
              __lineEnd = __afterWs + 1;
            }
          }
          int __lookahead;
          if (__lineEnd < 0)
          {
            int __commentEnd = __GENERATED_PEG__RULE__comment__(__afterWs, text);
            if (__commentEnd < 0)
            {
              __lookahead = __afterWs < text.Length ? -1 : __afterWs;
            }
            else
            {
              __lookahead = __commentEnd;
            }
          }
          else
          {
            __lookahead = __lineEnd;
          }
          // The match succeeds only when the lookahead found a terminator, and it ends before that
          // terminator, after any trailing whitespace.
          __res = __lookahead < 0 ? -1 : __afterWs;
        }
        __GENERATED_PEG__Memeoize_End__elseDirective__ = __res;
        if (__res >= 0)
        {
          result = elseDirective(__start);
          // The location spans only the four keyword characters, not the trailing whitespace
          // included in __res.
          result.Location = new Nemerle.Peg.Location(_parsingSource, __start.StartPos, __start.EndPos);
          __GENERATED_PEG__Memeoize_Res__elseDirective__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___elseDirective__ < pos)
        {
          __GENERATED_PEG__MaxRollback___elseDirective__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Works like elseDirective with the five-character keyword endif. The returned end includes
    /// trailing whitespace but stops before the terminator.
    /// </summary>
    private int __GENERATED_PEG__RULE__endifDirective__(int pos, ref Directive result, string text)
    {
      char __c = '\0';
      Nemerle.Peg.NToken __start = default(Nemerle.Peg.NToken);
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__endifDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__endifDirective__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__endifDirective__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__endifDirective__;
      }
      else
      {
        __GENERATED_PEG__Memeoize_Pos__endifDirective__ = pos;
        int __keywordEnd = -1;
        if (pos + 5 <= text.Length && text[pos] == 'e' && text[pos + 1] == 'n' && text[pos + 2] == 'd' && text[pos + 3] == 'i' && text[pos + 4] == 'f')
        {
          __keywordEnd = pos + 5;
        }
        if (__keywordEnd >= 0)
        {
          __start = new Nemerle.Peg.NToken(pos, __keywordEnd);
        }
        int __res = -1;
        if (__keywordEnd >= 0)
        {
          int __afterWs = __keywordEnd;
          for (; __afterWs < text.Length; ++__afterWs)
          {
            __c = text[__afterWs];
            if (!(__c == '\t' || __c == '\v' || __c == '\f' || __c == ' ' || __c == '\u00a0' || __c == '\u1680' || __c == '\u180e' || (__c >= '\u2000' && __c <= '\u200a') || __c == '\u202f' || __c == '\u205f' || __c == '\u3000'))
            {
              break;
            }
          }
          int __lineEnd = -1;
          if (__afterWs < text.Length)
          {
            __c = text[__afterWs];
            if (__c == '\r')
            {
              __lineEnd = __afterWs + 1;
              if (__lineEnd < text.Length && text[__lineEnd] == '\n')
              {
                __lineEnd = __lineEnd + 1;
              }
            }
            else if (__c == '\n' || __c == '\u2028' || __c == '\u2029')
            {
              __lineEnd = __afterWs + 1;
            }
          }
          int __lookahead;
          if (__lineEnd < 0)
          {
            int __commentEnd = __GENERATED_PEG__RULE__comment__(__afterWs, text);
            if (__commentEnd < 0)
            {
              // At the end of text with no comment, __afterWs equals text.Length and is accepted,
              // so an endif on the last line needs no line break.
              __lookahead = __afterWs < text.Length ? -1 : __afterWs;
            }
            else
            {
              __lookahead = __commentEnd;
            }
          }
          else
          {
            __lookahead = __lineEnd;
          }
          __res = __lookahead < 0 ? -1 : __afterWs;
        }
        __GENERATED_PEG__Memeoize_End__endifDirective__ = __res;
        if (__res >= 0)
        {
          result = endifDirective(__start);
          // As with else, the location covers only the keyword.
          result.Location = new Nemerle.Peg.Location(_parsingSource, __start.StartPos, __start.EndPos);
          __GENERATED_PEG__Memeoize_Res__endifDirective__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___endifDirective__ < pos)
        {
          __GENERATED_PEG__MaxRollback___endifDirective__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Matches define, the S rule, one symbol, and the end-of-line lookahead. Only a single symbol
    /// is accepted, with no expression operators.
    /// </summary>
    private int __GENERATED_PEG__RULE__defineDirective__(int pos, ref Directive result, string text)
    {
      char __c = '\0';
      Nemerle.Peg.NToken __start = default(Nemerle.Peg.NToken);
      DirectiveExpression __symbol = null;
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__defineDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__defineDirective__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__defineDirective__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__defineDirective__;
      }
      else
      {
        __GENERATED_PEG__Memeoize_Pos__defineDirective__ = pos;
        int __keywordEnd = -1;
        if (pos + 6 <= text.Length && text[pos] == 'd' && text[pos + 1] == 'e' && text[pos + 2] == 'f' && text[pos + 3] == 'i' && text[pos + 4] == 'n' && text[pos + 5] == 'e')
        {
          __keywordEnd = pos + 6;
        }
        if (__keywordEnd >= 0)
        {
          __start = new Nemerle.Peg.NToken(pos, __keywordEnd);
        }
        int __res = -1;
        if (__keywordEnd >= 0)
        {
          int __spaceEnd = __GENERATED_PEG__RULE__S__(__keywordEnd, text);
          if (__spaceEnd >= 0)
          {
            // symbol already skips trailing whitespace, so __symbolEnd points past the symbol's
            // padding, where the lookahead is tested.
            int __symbolEnd = __GENERATED_PEG__RULE__symbol__(__spaceEnd, ref __symbol, text);
            if (__symbolEnd >= 0)
            {
              int __lineEnd = -1;
              if (__symbolEnd < text.Length)
              {
                __c = text[__symbolEnd];
                if (__c == '\r')
                {
                  __lineEnd = __symbolEnd + 1;
                  if (__lineEnd < text.Length && text[__lineEnd] == '\n')
                  {
                    __lineEnd = __lineEnd + 1;
                  }
                }
                else if (__c == '\n' || __c == '\u2028' || __c == '\u2029')
                {
                  __lineEnd = __symbolEnd + 1;
                }
              }
              int __lookahead;
              if (__lineEnd < 0)
              {
                int __commentEnd = __GENERATED_PEG__RULE__comment__(__symbolEnd, text);
                if (__commentEnd < 0)
                {
                  // A second word after the symbol, as in "define A B", fails this check unless
                  // comment matches there, which makes the whole directive fail.
                  __lookahead = __symbolEnd < text.Length ? -1 : __symbolEnd;
                }
                else
                {
                  __lookahead = __commentEnd;
                }
              }
              else
              {
                __lookahead = __lineEnd;
              }
              __res = __lookahead < 0 ? -1 : __symbolEnd;
            }
          }
        }
        __GENERATED_PEG__Memeoize_End__defineDirective__ = __res;
        if (__res >= 0)
        {
          result = defineDirective(__start, __symbol);
          // The location runs from the keyword through __res, so it includes the symbol and its
          // trailing whitespace.
          result.Location = new Nemerle.Peg.Location(_parsingSource, __start.StartPos, __res);
          __GENERATED_PEG__Memeoize_Res__defineDirective__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___defineDirective__ < pos)
        {
          __GENERATED_PEG__MaxRollback___defineDirective__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Matches identifierBody and then horizontal whitespace. The token passed to symbol covers
    /// only the identifier, while the returned end includes the whitespace.
    /// </summary>
    private int __GENERATED_PEG__RULE__symbol__(int pos, ref DirectiveExpression result, string text)
    {
      char __c = '\0';
      Nemerle.Peg.NToken __symbol = default(Nemerle.Peg.NToken);
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__symbol__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__symbol__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__symbol__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__symbol__;
      }
      else
      {
        __GENERATED_PEG__Memeoize_Pos__symbol__ = pos;
        int __bodyEnd = __GENERATED_PEG__RULE__identifierBody__(pos, text);
        if (__bodyEnd >= 0)
        {
          __symbol = new Nemerle.Peg.NToken(pos, __bodyEnd);
        }
        int __res;
        if (__bodyEnd >= 0)
        {
          int __afterWs = __bodyEnd;
          for (; __afterWs < text.Length; ++__afterWs)
          {
            __c = text[__afterWs];
            if (!(__c == '\t' || __c == '\v' || __c == '\f' || __c == ' ' || __c == '\u00a0' || __c == '\u1680' || __c == '\u180e' || (__c >= '\u2000' && __c <= '\u200a') || __c == '\u202f' || __c == '\u205f' || __c == '\u3000'))
            {
              break;
            }
          }
          // For "DEBUG  //x" at 0, if identifierBody ends at 5, the token spans 0 to 5 and the
          // rule returns 7.
          __res = __afterWs;
        }
        else
        {
          __res = -1;
        }
        // The symbol cache is shared by defineDirective and undefDirective, since both call this
        // rule.
        __GENERATED_PEG__Memeoize_End__symbol__ = __res;
        if (__res >= 0)
        {
          result = symbol(__symbol);
          __GENERATED_PEG__Memeoize_Res__symbol__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___symbol__ < pos)
        {
          __GENERATED_PEG__MaxRollback___symbol__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
    
    /// <summary>
    /// Follows the same steps as defineDirective with the five-character keyword undef, building
    /// undefDirective from the keyword token and the symbol.
    /// </summary>
    private int __GENERATED_PEG__RULE__undefDirective__(int pos, ref Directive result, string text)
    {
      char __c = '\0';
      Nemerle.Peg.NToken __start = default(Nemerle.Peg.NToken);
      DirectiveExpression __symbol = null;
      int __GENERATED_PEG__Result;
      if (__GENERATED_PEG__Memeoize_Pos__undefDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__undefDirective__ >= 0)
        {
          result = __GENERATED_PEG__Memeoize_Res__undefDirective__;
        }
        __GENERATED_PEG__Result = __GENERATED_PEG__Memeoize_End__undefDirective__;
      }
      else
      {
        __GENERATED_PEG__Memeoize_Pos__undefDirective__ = pos;
        int __keywordEnd = -1;
        if (pos + 5 <= text.Length && text[pos] == 'u' && text[pos + 1] == 'n' && text[pos + 2] == 'd' && text[pos + 3] == 'e' && text[pos + 4] == 'f')
        {
          __keywordEnd = pos + 5;
        }
        if (__keywordEnd >= 0)
        {
          __start = new Nemerle.Peg.NToken(pos, __keywordEnd);
        }
        int __res = -1;
        if (__keywordEnd >= 0)
        {
          int __spaceEnd = __GENERATED_PEG__RULE__S__(__keywordEnd, text);
          if (__spaceEnd >= 0)
          {
            int __symbolEnd = __GENERATED_PEG__RULE__symbol__(__spaceEnd, ref __symbol, text);
            if (__symbolEnd >= 0)
            {
              int __lineEnd = -1;
              if (__symbolEnd < text.Length)
              {
                __c = text[__symbolEnd];
                if (__c == '\r')
                {
                  __lineEnd = __symbolEnd + 1;
                  if (__lineEnd < text.Length && text[__lineEnd] == '\n')
                  {
                    __lineEnd = __lineEnd + 1;
                  }
                }
                else if (__c == '\n' || __c == '\u2028' || __c == '\u2029')
                {
                  __lineEnd = __symbolEnd + 1;
                }
              }
              int __lookahead;
              if (__lineEnd < 0)
              {
                int __commentEnd = __GENERATED_PEG__RULE__comment__(__symbolEnd, text);
                if (__commentEnd < 0)
                {
                  // As in the other directives, a symbol at the very end of text is accepted
                  // without a line break.
                  __lookahead = __symbolEnd < text.Length ? -1 : __symbolEnd;
                }
                else
                {
                  __lookahead = __commentEnd;
                }
              }
              else
              {
                __lookahead = __lineEnd;
              }
              __res = __lookahead < 0 ? -1 : __symbolEnd;
            }
          }
        }
        __GENERATED_PEG__Memeoize_End__undefDirective__ = __res;
        if (__res >= 0)
        {
          result = undefDirective(__start, __symbol);
          // The location runs from the keyword start to __res, matching defineDirective.
          result.Location = new Nemerle.Peg.Location(_parsingSource, __start.StartPos, __res);
          __GENERATED_PEG__Memeoize_Res__undefDirective__ = result;
        }
        else if (__GENERATED_PEG__MaxRollback___undefDirective__ < pos)
        {
          __GENERATED_PEG__MaxRollback___undefDirective__ = pos;
        }
        __GENERATED_PEG__Result = __res;
      }
      return __GENERATED_PEG__Result;
    }
  }
}
