#pragma warning disable 162

using Nemerle.Core;
using Nemerle.Peg;
using System.Collections.Generic;

namespace CSharpParser
{
  public partial class PreParser
  {
    /// <summary>
    /// Set by Parse and read by GetText and every Location built during the parse. All rule state
    /// lives in instance fields, so one instance serves one Parse call at a time.
    /// </summary>
    private SourceSnapshot _parsingSource;

    /// <summary>
    /// Each memoized rule has three fields: Pos is the last start position tried, End is the end of
    /// the match there or -1 for a failure, and Res is the value. A rule keeps only one entry, so a
    /// call at any other position parses again and replaces it.
    /// </summary>
    private int __GENERATED_PEG__Memeoize_Pos__start__;
    private int __GENERATED_PEG__Memeoize_End__start__;
    private List<PreParseElement> __GENERATED_PEG__Memeoize_Res__start__;
    private int __GENERATED_PEG__Memeoize_Pos__element__;
    private int __GENERATED_PEG__Memeoize_End__element__;
    private PreParseElement __GENERATED_PEG__Memeoize_Res__element__;
    private int __GENERATED_PEG__Memeoize_Pos__docComment__;
    private int __GENERATED_PEG__Memeoize_End__docComment__;
    private PreParseElement __GENERATED_PEG__Memeoize_Res__docComment__;
    private int __GENERATED_PEG__Memeoize_Pos__singleLineDocComment__;
    private int __GENERATED_PEG__Memeoize_End__singleLineDocComment__;
    private PreParseElement __GENERATED_PEG__Memeoize_Res__singleLineDocComment__;
    private int __GENERATED_PEG__Memeoize_Pos__singleLineDocCommentPart__;
    private int __GENERATED_PEG__Memeoize_End__singleLineDocCommentPart__;
    /// <summary>
    /// The part rule yields a Location rather than a PreParseElement, because singleLineDocComment
    /// gathers these Locations into one DocComment.
    /// </summary>
    private Location __GENERATED_PEG__Memeoize_Res__singleLineDocCommentPart__;
    private int __GENERATED_PEG__Memeoize_Pos__delimitedDocComment__;
    private int __GENERATED_PEG__Memeoize_End__delimitedDocComment__;
    private PreParseElement __GENERATED_PEG__Memeoize_Res__delimitedDocComment__;
    private int __GENERATED_PEG__Memeoize_Pos__directiveFromNewLine__;
    private int __GENERATED_PEG__Memeoize_End__directiveFromNewLine__;
    private PreParseElement __GENERATED_PEG__Memeoize_Res__directiveFromNewLine__;
    private int __GENERATED_PEG__Memeoize_Pos__directive__;
    private int __GENERATED_PEG__Memeoize_End__directive__;
    private PreParseElement __GENERATED_PEG__Memeoize_Res__directive__;
    private int __GENERATED_PEG__Memeoize_Pos__ifDirective__;
    private int __GENERATED_PEG__Memeoize_End__ifDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__ifDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__elifDirective__;
    private int __GENERATED_PEG__Memeoize_End__elifDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__elifDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__elseDirective__;
    private int __GENERATED_PEG__Memeoize_End__elseDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__elseDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__endifDirective__;
    private int __GENERATED_PEG__Memeoize_End__endifDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__endifDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__defineDirective__;
    private int __GENERATED_PEG__Memeoize_End__defineDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__defineDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__undefDirective__;
    private int __GENERATED_PEG__Memeoize_End__undefDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__undefDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__lineNumberDirective__;
    private int __GENERATED_PEG__Memeoize_End__lineNumberDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__lineNumberDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__lineHiddenDirective__;
    private int __GENERATED_PEG__Memeoize_End__lineHiddenDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__lineHiddenDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__lineDefaultDirective__;
    private int __GENERATED_PEG__Memeoize_End__lineDefaultDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__lineDefaultDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__errorDirective__;
    private int __GENERATED_PEG__Memeoize_End__errorDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__errorDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__warningDirective__;
    private int __GENERATED_PEG__Memeoize_End__warningDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__warningDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__regionDirective__;
    private int __GENERATED_PEG__Memeoize_End__regionDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__regionDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__endregionDirective__;
    private int __GENERATED_PEG__Memeoize_End__endregionDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__endregionDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__pragmaDirective__;
    private int __GENERATED_PEG__Memeoize_End__pragmaDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__pragmaDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__invalidDirective__;
    private int __GENERATED_PEG__Memeoize_End__invalidDirective__;
    private Directive __GENERATED_PEG__Memeoize_Res__invalidDirective__;
    private int __GENERATED_PEG__Memeoize_Pos__message__;
    private int __GENERATED_PEG__Memeoize_End__message__;
    private string __GENERATED_PEG__Memeoize_Res__message__;
    private int __GENERATED_PEG__Memeoize_Pos__fileName__;
    private int __GENERATED_PEG__Memeoize_End__fileName__;
    private string __GENERATED_PEG__Memeoize_Res__fileName__;
    private int __GENERATED_PEG__Memeoize_Pos__symbol__;
    private int __GENERATED_PEG__Memeoize_End__symbol__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__symbol__;
    private int __GENERATED_PEG__Memeoize_Pos__boolLiteral__;
    private int __GENERATED_PEG__Memeoize_End__boolLiteral__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__boolLiteral__;
    private int __GENERATED_PEG__Memeoize_Pos__braceExpression__;
    private int __GENERATED_PEG__Memeoize_End__braceExpression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__braceExpression__;
    private int __GENERATED_PEG__Memeoize_Pos__primaryExpression__;
    private int __GENERATED_PEG__Memeoize_End__primaryExpression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__primaryExpression__;
    private int __GENERATED_PEG__Memeoize_Pos__unaryExpression__;
    private int __GENERATED_PEG__Memeoize_End__unaryExpression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__unaryExpression__;
    private int __GENERATED_PEG__Memeoize_Pos__equalityExpression__;
    private int __GENERATED_PEG__Memeoize_End__equalityExpression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__equalityExpression__;
    private int __GENERATED_PEG__Memeoize_Pos__andExpression__;
    private int __GENERATED_PEG__Memeoize_End__andExpression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__andExpression__;
    private int __GENERATED_PEG__Memeoize_Pos__orExpression__;
    private int __GENERATED_PEG__Memeoize_End__orExpression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__orExpression__;
    private int __GENERATED_PEG__Memeoize_Pos__expression__;
    private int __GENERATED_PEG__Memeoize_End__expression__;
    private DirectiveExpression __GENERATED_PEG__Memeoize_Res__expression__;

    /// <summary>
    /// For each rule this holds the furthest start position at which it failed in the current
    /// parse, or -1 if it has not failed. A rule only raises the value, never lowers it.
    /// </summary>
    private int __GENERATED_PEG__MaxRollback___start__;
    private int __GENERATED_PEG__MaxRollback___element__;
    private int __GENERATED_PEG__MaxRollback___docComment__;
    private int __GENERATED_PEG__MaxRollback___singleLineDocComment__;
    private int __GENERATED_PEG__MaxRollback___singleLineDocCommentPart__;
    /// <summary>
    /// The comment rule keeps a rollback position but has no memo fields; it is cheap and is run
    /// again on each call.
    /// </summary>
    private int __GENERATED_PEG__MaxRollback___comment__;
    private int __GENERATED_PEG__MaxRollback___delimitedDocComment__;
    private int __GENERATED_PEG__MaxRollback___directiveFromNewLine__;
    private int __GENERATED_PEG__MaxRollback___directive__;
    private int __GENERATED_PEG__MaxRollback___ifDirective__;
    private int __GENERATED_PEG__MaxRollback___elifDirective__;
    private int __GENERATED_PEG__MaxRollback___elseDirective__;
    private int __GENERATED_PEG__MaxRollback___endifDirective__;
    private int __GENERATED_PEG__MaxRollback___defineDirective__;
    private int __GENERATED_PEG__MaxRollback___undefDirective__;
    private int __GENERATED_PEG__MaxRollback___lineNumberDirective__;
    private int __GENERATED_PEG__MaxRollback___lineHiddenDirective__;
    private int __GENERATED_PEG__MaxRollback___lineDefaultDirective__;
    private int __GENERATED_PEG__MaxRollback___errorDirective__;
    private int __GENERATED_PEG__MaxRollback___warningDirective__;
    private int __GENERATED_PEG__MaxRollback___regionDirective__;
    private int __GENERATED_PEG__MaxRollback___endregionDirective__;
    private int __GENERATED_PEG__MaxRollback___pragmaDirective__;
    private int __GENERATED_PEG__MaxRollback___invalidDirective__;
    private int __GENERATED_PEG__MaxRollback___message__;
    private int __GENERATED_PEG__MaxRollback___fileName__;
    private int __GENERATED_PEG__MaxRollback___symbol__;
    private int __GENERATED_PEG__MaxRollback___boolLiteral__;
    private int __GENERATED_PEG__MaxRollback___braceExpression__;
    private int __GENERATED_PEG__MaxRollback___primaryExpression__;
    private int __GENERATED_PEG__MaxRollback___unaryExpression__;
    private int __GENERATED_PEG__MaxRollback___equalityExpression__;
    private int __GENERATED_PEG__MaxRollback___andExpression__;
    private int __GENERATED_PEG__MaxRollback___orExpression__;
    private int __GENERATED_PEG__MaxRollback___expression__;

    /// <summary>
    /// Finds the directives, comments and doc comments of source, in source order. Every memo and
    /// rollback field starts at -1, so a memo left from an earlier parse never answers, and
    /// GetMaxRollbackPosAndIds() then reports on this parse.
    /// </summary>
    public List<PreParseElement> Parse(SourceSnapshot source)
    {
      // Stored before any rule runs, because the actions and Location constructors read it while
      // the parse is in progress.
      _parsingSource = source;
      // -1 never equals a real start position, so no memo entry from an earlier text can answer a
      // call in this parse.
      __GENERATED_PEG__Memeoize_Pos__start__ = -1;
      __GENERATED_PEG__Memeoize_Pos__element__ = -1;
      __GENERATED_PEG__Memeoize_Pos__docComment__ = -1;
      __GENERATED_PEG__Memeoize_Pos__singleLineDocComment__ = -1;
      __GENERATED_PEG__Memeoize_Pos__singleLineDocCommentPart__ = -1;
      __GENERATED_PEG__Memeoize_Pos__delimitedDocComment__ = -1;
      __GENERATED_PEG__Memeoize_Pos__directiveFromNewLine__ = -1;
      __GENERATED_PEG__Memeoize_Pos__directive__ = -1;
      __GENERATED_PEG__Memeoize_Pos__ifDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__elifDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__elseDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__endifDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__defineDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__undefDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__lineNumberDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__lineHiddenDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__lineDefaultDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__errorDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__warningDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__regionDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__endregionDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__pragmaDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__invalidDirective__ = -1;
      __GENERATED_PEG__Memeoize_Pos__message__ = -1;
      __GENERATED_PEG__Memeoize_Pos__fileName__ = -1;
      __GENERATED_PEG__Memeoize_Pos__symbol__ = -1;
      __GENERATED_PEG__Memeoize_Pos__boolLiteral__ = -1;
      __GENERATED_PEG__Memeoize_Pos__braceExpression__ = -1;
      __GENERATED_PEG__Memeoize_Pos__primaryExpression__ = -1;
      __GENERATED_PEG__Memeoize_Pos__unaryExpression__ = -1;
      __GENERATED_PEG__Memeoize_Pos__equalityExpression__ = -1;
      __GENERATED_PEG__Memeoize_Pos__andExpression__ = -1;
      __GENERATED_PEG__Memeoize_Pos__orExpression__ = -1;
      __GENERATED_PEG__Memeoize_Pos__expression__ = -1;
      // Resetting these keeps GetMaxRollbackPosAndIds from mixing failures from an earlier parse
      // into this one.
      __GENERATED_PEG__MaxRollback___start__ = -1;
      __GENERATED_PEG__MaxRollback___element__ = -1;
      __GENERATED_PEG__MaxRollback___docComment__ = -1;
      __GENERATED_PEG__MaxRollback___singleLineDocComment__ = -1;
      __GENERATED_PEG__MaxRollback___singleLineDocCommentPart__ = -1;
      __GENERATED_PEG__MaxRollback___comment__ = -1;
      __GENERATED_PEG__MaxRollback___delimitedDocComment__ = -1;
      __GENERATED_PEG__MaxRollback___directiveFromNewLine__ = -1;
      __GENERATED_PEG__MaxRollback___directive__ = -1;
      __GENERATED_PEG__MaxRollback___ifDirective__ = -1;
      __GENERATED_PEG__MaxRollback___elifDirective__ = -1;
      __GENERATED_PEG__MaxRollback___elseDirective__ = -1;
      __GENERATED_PEG__MaxRollback___endifDirective__ = -1;
      __GENERATED_PEG__MaxRollback___defineDirective__ = -1;
      __GENERATED_PEG__MaxRollback___undefDirective__ = -1;
      __GENERATED_PEG__MaxRollback___lineNumberDirective__ = -1;
      __GENERATED_PEG__MaxRollback___lineHiddenDirective__ = -1;
      __GENERATED_PEG__MaxRollback___lineDefaultDirective__ = -1;
      __GENERATED_PEG__MaxRollback___errorDirective__ = -1;
      __GENERATED_PEG__MaxRollback___warningDirective__ = -1;
      __GENERATED_PEG__MaxRollback___regionDirective__ = -1;
      __GENERATED_PEG__MaxRollback___endregionDirective__ = -1;
      __GENERATED_PEG__MaxRollback___pragmaDirective__ = -1;
      __GENERATED_PEG__MaxRollback___invalidDirective__ = -1;
      __GENERATED_PEG__MaxRollback___message__ = -1;
      __GENERATED_PEG__MaxRollback___fileName__ = -1;
      __GENERATED_PEG__MaxRollback___symbol__ = -1;
      __GENERATED_PEG__MaxRollback___boolLiteral__ = -1;
      __GENERATED_PEG__MaxRollback___braceExpression__ = -1;
      __GENERATED_PEG__MaxRollback___primaryExpression__ = -1;
      __GENERATED_PEG__MaxRollback___unaryExpression__ = -1;
      __GENERATED_PEG__MaxRollback___equalityExpression__ = -1;
      __GENERATED_PEG__MaxRollback___andExpression__ = -1;
      __GENERATED_PEG__MaxRollback___orExpression__ = -1;
      __GENERATED_PEG__MaxRollback___expression__ = -1;
      // The start rule shown below always sets result when it runs from 0 with a cleared memo, so
      // the caller gets a list, which may be empty.
      List<PreParseElement> result = null;
      // The whole text is handed down as a string; rules index it directly and compare positions
      // against text.Length.
      __GENERATED_PEG__RULE__start__(0, ref result, source.Text);
      return result;
    }

    /// <summary>
    /// Returns the furthest failure position over all rules, together with the ids of the rules
    /// that failed there. Call it after Parse, because the fields hold that parse's values.
    /// </summary>
    public Nemerle.Builtins.Tuple<int, List<int>> GetMaxRollbackPosAndIds()
    {
      // The ids come out in the order the checks below are written, not sorted by id.
      var maxRollbackIds = new List<int>(42);
      // Starting at -1 means that, when no rule has failed, the position comes back as -1 with an
      // empty id list.
      int maxRollbackPos = -1;
      // A rule with a further failure position takes over: the maximum moves up and the ids
      // gathered so far are dropped. For example, element at 120 gives [54], comment at 120 adds
      // 12, and delimitedDocComment at 130 then clears the list and leaves [15].
      if (maxRollbackPos < __GENERATED_PEG__MaxRollback___start__) { maxRollbackPos = __GENERATED_PEG__MaxRollback___start__; maxRollbackIds.Clear(); }
      // The id is added only for a position above 0, so failures at the very start of the text
      // never give ids. If the maximum is 0, the list stays empty.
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
      // Nemerle's Tuple is used so that Nemerle callers can take the pair apart directly.
      return new Nemerle.Builtins.Tuple<int, List<int>>(maxRollbackPos, maxRollbackIds);
    }

    /// <summary>
    /// Matches "if", horizontal space and a condition, and then requires a line break, a comment or
    /// the end of the text right after the condition without consuming it. For "if DEBUG\n" at 1,
    /// the keyword ends at 3 and S skips to 4; if expression stops at 9 on the '\n', the match ends
    /// at 9.
    /// </summary>
    private int __GENERATED_PEG__RULE__ifDirective__(int pos, ref Directive result, string text)
    {
      // On a hit, result is overwritten only for a successful entry; a stored failure returns -1
      // and leaves the caller's variable as it was.
      if (__GENERATED_PEG__Memeoize_Pos__ifDirective__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__ifDirective__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__ifDirective__;
        return __GENERATED_PEG__Memeoize_End__ifDirective__;
      }
      // Here the memo position is written before parsing, while the expression rules write it only
      // after their nested calls return.
      __GENERATED_PEG__Memeoize_Pos__ifDirective__ = pos;

      NToken ifToken = default(NToken);
      DirectiveExpression condition = null;

      // The index check guards text[pos + 1]; "if" at the last character of the text fails.
      int keywordEnd = -1;
      if (pos + 1 < text.Length && text[pos] == 'i' && text[pos + 1] == 'f')
        keywordEnd = pos + 2;

      int pos1 = -1;
      if (keywordEnd >= 0)
      {
        ifToken = new NToken(pos, keywordEnd);
        // S fails when an identifier character follows the keyword, so "ifdef" is not read as "if"
        // plus "def".
        int afterSpace = __GENERATED_PEG__RULE__S__(keywordEnd, text);
        if (afterSpace >= 0)
        {
          // The condition starts after the spaces; the whole directive fails if no expression can
          // be parsed there.
          int exprEnd = __GENERATED_PEG__RULE__expression__(afterSpace, ref condition, text);
          if (exprEnd >= 0)
          {
            // lookahead only tests what follows the condition. Its value is never used as an end,
            // so the line break or comment stays in the text for the caller.
            int lookahead = -1;
            if (exprEnd < text.Length)
            {
              char ch = text[exprEnd];
              if (ch == '\r')
                lookahead = (exprEnd + 1 < text.Length && text[exprEnd + 1] == '\n') ? exprEnd + 2 : exprEnd + 1;
              else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
                lookahead = exprEnd + 1;
            }
            // A comment that starts right where the condition ends, as in "#if A// note", is also
            // accepted.
            if (lookahead < 0)
              lookahead = __GENERATED_PEG__RULE__comment__(exprEnd, text);
            // A condition that reaches the end of the text is accepted with nothing after it; any
            // other text after the condition, as in "#if A B", fails the rule.
            if (lookahead < 0 && exprEnd >= text.Length)
              lookahead = exprEnd;
            // The match ends at the condition's end, so trailing breaks or comments are not part
            // of the directive.
            if (lookahead >= 0)
              pos1 = exprEnd;
          }
        }
      }

      // A failure is stored as -1 as well, so a second try at the same position fails at once.
      __GENERATED_PEG__Memeoize_End__ifDirective__ = pos1;
      if (pos1 >= 0)
      {
        result = ifDirective(ifToken, condition);
        // The location runs from the 'i' of "if" to the end of the condition; the '#' is left out
        // here.
        result.Location = new Location(_parsingSource, ifToken.StartPos, pos1);
        __GENERATED_PEG__Memeoize_Res__ifDirective__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___ifDirective__ < pos)
        __GENERATED_PEG__MaxRollback___ifDirective__ = pos;
      // The caller gets the end position; on success the directive is in result.
      return pos1;
    }

    /// <summary>
    /// Matches "true" or "false" with no identifier character after them, plus any trailing
    /// horizontal spaces; "trueish" fails here.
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
      // The length checks guard the last character compared: pos + 3 for the four letters of
      // "true" and pos + 4 for the five of "false".
      if (pos + 3 < text.Length && text[pos] == 't' && text[pos + 1] == 'r' && text[pos + 2] == 'u' && text[pos + 3] == 'e')
        literalEnd = pos + 4;
      else if (pos + 4 < text.Length && text[pos] == 'f' && text[pos + 1] == 'a' && text[pos + 2] == 'l' && text[pos + 3] == 's' && text[pos + 4] == 'e')
        literalEnd = pos + 5;

      if (literalEnd >= 0)
        literalToken = new NToken(pos, literalEnd);

      // S both rejects a longer word and takes the spaces after the literal, so "true  ||" ends
      // just before "||".
      int pos1 = literalEnd < 0 ? -1 : __GENERATED_PEG__RULE__S__(literalEnd, text);

      __GENERATED_PEG__Memeoize_End__boolLiteral__ = pos1;
      if (pos1 >= 0)
      {
        // The token still covers only the letters, so the action sees "true" or "false" without
        // spaces.
        result = boolLiteral(literalToken);
        __GENERATED_PEG__Memeoize_Res__boolLiteral__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___boolLiteral__ < pos)
        __GENERATED_PEG__MaxRollback___boolLiteral__ = pos;
      return pos1;
    }

    /// <summary>
    /// Matches '(' with optional spaces, a full condition, ')' and trailing horizontal spaces. The
    /// value is the inner expression alone, so brackets add no node to the tree.
    /// </summary>
    private int __GENERATED_PEG__RULE__braceExpression__(int pos, ref DirectiveExpression result, string text)
    {
      // No Pos write follows this check; the position is stored only after the nested expression
      // call has finished.
      if (__GENERATED_PEG__Memeoize_Pos__braceExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__braceExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__braceExpression__;
        return __GENERATED_PEG__Memeoize_End__braceExpression__;
      }

      NToken openToken = default(NToken);
      DirectiveExpression expr = null;
      NToken closeToken = default(NToken);

      // A missing '(' fails at once without touching the memo until the end of the method.
      int openEnd = (pos < text.Length && text[pos] == '(') ? pos + 1 : -1;
      if (openEnd >= 0)
        openToken = new NToken(pos, openEnd);

      int pos1 = -1;
      if (openEnd >= 0)
      {
        // Skips the same horizontal space characters as S, without S's identifier check, so "( A"
        // and "(A" both work.
        int exprStart = openEnd;
        while (exprStart < text.Length)
        {
          char ch = text[exprStart];
          if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
            break;
          exprStart++;
        }

        // The inner condition is parsed with the full expression rule, so brackets can nest. The
        // memo of each rule keeps one position only and is written when the call ends, so an
        // outer call's entry replaces those of the nested calls.
        int exprEnd = __GENERATED_PEG__RULE__expression__(exprStart, ref expr, text);
        if (exprEnd >= 0)
        {
          // ')' must stand exactly where the inner expression stopped; anything else, such as "(A
          // B)", fails the whole bracket.
          int closeEnd = (exprEnd < text.Length && text[exprEnd] == ')') ? exprEnd + 1 : -1;
          if (closeEnd >= 0)
          {
            closeToken = new NToken(exprEnd, closeEnd);
            // Spaces after ')' are part of the match, so in "(A) == B" the match ends at the '='.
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

      // Written only now, so this bracket's result replaces whatever the nested calls stored for
      // this rule.
      __GENERATED_PEG__Memeoize_Pos__braceExpression__ = pos;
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
    /// Tries a bool literal, then a symbol, then a bracketed condition at the same position; the
    /// first match wins.
    /// </summary>
    private int __GENERATED_PEG__RULE__primaryExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__primaryExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__primaryExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__primaryExpression__;
        return __GENERATED_PEG__Memeoize_End__primaryExpression__;
      }

      DirectiveExpression inner = null;
      // Literals go first, so "true" and "false" are read as literals before the symbol rule is
      // tried.
      int pos1 = __GENERATED_PEG__RULE__boolLiteral__(pos, ref inner, text);
      if (pos1 < 0)
      {
        pos1 = __GENERATED_PEG__RULE__symbol__(pos, ref inner, text);
        if (pos1 < 0)
          pos1 = __GENERATED_PEG__RULE__braceExpression__(pos, ref inner, text);
      }

      // As with the bracket rule, the memo is written after the nested calls, so an inner primary
      // at another position cannot overwrite this entry afterwards.
      __GENERATED_PEG__Memeoize_Pos__primaryExpression__ = pos;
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
    /// Reads any number of '!' operators, each followed by optional horizontal spaces, and then one
    /// primary expression. With no '!' the operand comes back unchanged.
    /// </summary>
    private int __GENERATED_PEG__RULE__unaryExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__unaryExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__unaryExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__unaryExpression__;
        return __GENERATED_PEG__Memeoize_End__unaryExpression__;
      }

      var operators = new List<NToken>();
      DirectiveExpression operand = null;
      NToken opToken = default(NToken);

      // current moves past each '!' and its spaces; for "! !A" at 0 it stops at 3 with two
      // operators gathered.
      int current = pos;
      while (true)
      {
        // Only a single '!' is taken per pass; a following '=' is not checked, since '!' here is
        // always a prefix.
        int opEnd = (current < text.Length && text[current] == '!') ? current + 1 : -1;
        if (opEnd < 0)
          break;
        opToken = new NToken(current, opEnd);

        // Horizontal spaces only; a line break after '!' ends the scan, and the primary must then
        // start at that break.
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

      // If the primary fails, the whole rule fails, even after '!' characters were read.
      int pos1 = __GENERATED_PEG__RULE__primaryExpression__(current, ref operand, text);

      // Written after the primary call, like the other expression rules, so nested entries do not
      // survive this one.
      __GENERATED_PEG__Memeoize_Pos__unaryExpression__ = pos;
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
    /// Reads a unary operand, then any number of "==" or "!=" operators, each followed by another
    /// unary operand. Fold turns "A == B != C" into ((A == B) != C).
    /// </summary>
    private int __GENERATED_PEG__RULE__equalityExpression__(int pos, ref DirectiveExpression result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__equalityExpression__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__equalityExpression__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__equalityExpression__;
        return __GENERATED_PEG__Memeoize_End__equalityExpression__;
      }

      DirectiveExpression condition = null;
      List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>> conditions = null;

      int pos1;
      // If the first operand fails, the rule fails; the list is then never created.
      int first = __GENERATED_PEG__RULE__unaryExpression__(pos, ref condition, text);
      if (first >= 0)
      {
        conditions = new List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>>();
        NToken op = default(NToken);
        DirectiveExpression condition2 = null;
        // No space is skipped before an operator: it must start where the previous operand's match
        // ended. Literals and brackets already include their trailing spaces.
        int current = first;
        while (true)
        {
          int opEnd = -1;
          // Both operators are two characters long, and the check needs both characters within the
          // text.
          if (current + 1 < text.Length && (text[current] == '!' || text[current] == '=') && text[current + 1] == '=')
            opEnd = current + 2;
          if (opEnd < 0)
            break;
          op = new NToken(current, opEnd);

          // Spaces after the operator are skipped here rather than by the operand rule.
          int operandStart = opEnd;
          while (operandStart < text.Length)
          {
            char ch = text[operandStart];
            if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                  || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
              break;
            operandStart++;
          }

          // condition2 is reassigned on each pass; each Tuple keeps the reference it was given, so
          // earlier pairs are not changed.
          int next = __GENERATED_PEG__RULE__unaryExpression__(operandStart, ref condition2, text);
          // A missing operand ends the loop without consuming the operator: for "A == )" the match
          // ends after "A", and the caller sees the "==".
          if (next < 0)
            break;
          conditions.Add(new Nemerle.Builtins.Tuple<NToken, DirectiveExpression>(op, condition2));
          current = next;
        }
        // With no operator, the end is the first operand's end, and Fold later returns that
        // operand unchanged.
        pos1 = current;
      }
      else
        pos1 = -1;

      __GENERATED_PEG__Memeoize_Pos__equalityExpression__ = pos;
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

    /// <summary>
    /// Tries a directive at pos, since the first line has no line break before it, and then, up to
    /// the end of the text, an element at each position. Where none starts, a whole string or
    /// character literal is skipped, so that "//", "/*" and "#" inside it start nothing; else one
    /// character. Never fails; the result holds the elements in source order.
    /// </summary>
    private int __GENERATED_PEG__RULE__start__(int pos, ref List<PreParseElement> result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__start__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__start__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__start__;
        return __GENERATED_PEG__Memeoize_End__start__;
      }
      __GENERATED_PEG__Memeoize_Pos__start__ = pos;

      // One list for the whole text; it becomes the result unchanged.
      var elements = new List<PreParseElement>();
      PreParseElement element = null;

      int current = pos;
      // The first line has no line break before it, so only here is a directive tried without one;
      // later directives come through element after a break.
      int first = __GENERATED_PEG__RULE__directive__(pos, ref element, text);
      if (first >= 0)
      {
        elements.Add(element);
        current = first;
      }
      // Each pass either adds an element, skips a literal or moves one character, so current only
      // grows.
      while (current < text.Length)
      {
        int next = __GENERATED_PEG__RULE__element__(current, ref element, text);
        if (next >= 0)
        {
          elements.Add(element);
          current = next;
          continue;
        }
        // Reached only where no element starts at current.
        char ch = text[current];
        // For @"a""b" at 0, current moves to 2, past the doubled quote at 3–4, and stops at 6,
        // past the closing quote.
        if (ch == '@' && current + 1 < text.Length && text[current + 1] == '"')
        {
          // A verbatim string may span lines; "" inside it stands for one quote.
          current += 2;
          while (current < text.Length)
          {
            if (text[current] == '"')
            {
              if (current + 1 < text.Length && text[current + 1] == '"')
                current++;
              else
              {
                current++;
                break;
              }
            }
            current++;
          }
        }
        else if (ch == '"' || ch == '\'')
        {
          // A regular string or character literal ends at its closing quote, or before the line
          // break at the latest, so the next line is still read.
          current++;
          while (current < text.Length)
          {
            char c = text[current];
            if (c == '\r' || c == '\n' || c == '\u2028' || c == '\u2029')
              break;
            current++;
            if (c == ch)
              break;
            if (c == '\\' && current < text.Length && text[current] != '\r' && text[current] != '\n' && text[current] != '\u2028' && text[current] != '\u2029')
              current++;
          }
        }
        else
          current++;
      }
      // current is at most text.Length here, because every skip checks the length before it moves.
      int pos1 = current;

      // The list is memoized at the start position, so a second call at pos returns the same list
      // object.
      __GENERATED_PEG__Memeoize_End__start__ = pos1;
      if (pos1 >= 0)
      {
        result = start(elements);
        __GENERATED_PEG__Memeoize_Res__start__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___start__ < pos)
        __GENERATED_PEG__MaxRollback___start__ = pos;
      return pos1;
    }

    /// <summary>
    /// Tries a directive after a line break, a doc comment and a plain comment, in this order:
    /// "///" and "/**" also start a plain comment, so doc comments go first.
    /// </summary>
    private int __GENERATED_PEG__RULE__element__(int pos, ref PreParseElement result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__element__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__element__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__element__;
        return __GENERATED_PEG__Memeoize_End__element__;
      }
      __GENERATED_PEG__Memeoize_Pos__element__ = pos;

      PreParseElement found = null;
      NToken commentToken = default(NToken);

      // A directive must follow a line break, and that break is tried first. The comment ending
      // before a break leaves the break free for this rule at the next position.
      int pos1 = __GENERATED_PEG__RULE__directiveFromNewLine__(pos, ref found, text);
      if (pos1 < 0)
        pos1 = __GENERATED_PEG__RULE__docComment__(pos, ref found, text);
      if (pos1 < 0)
      {
        // The comment rule returns only an end position, so its token is built here from pos and
        // that end.
        pos1 = __GENERATED_PEG__RULE__comment__(pos, text);
        if (pos1 >= 0)
          commentToken = new NToken(pos, pos1);
      }

      // All three alternatives failing is the common case, since start calls this at nearly every
      // character.
      __GENERATED_PEG__Memeoize_End__element__ = pos1;
      if (pos1 >= 0)
      {
        result = element(found, commentToken);
        // A directive or doc comment keeps its own location; only a plain comment gets one here.
        if (found == null)
          result.Location = new Location(_parsingSource, commentToken.StartPos, commentToken.EndPos);
        __GENERATED_PEG__Memeoize_Res__element__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___element__ < pos)
        __GENERATED_PEG__MaxRollback___element__ = pos;
      return pos1;
    }

    /// <summary>
    /// Matches "//" up to the line break or the end of the text, the break left out, or "/*" up to
    /// and including "*/". An unclosed "/*" fails.
    /// </summary>
    private int __GENERATED_PEG__RULE__comment__(int pos, string text)
    {
      int pos1 = -1;
      // The loop stops before '\r', '\n', U+2028 or U+2029, so the break is left for the directive
      // rule.
      if (pos + 1 < text.Length && text[pos] == '/' && text[pos + 1] == '/')
      {
        pos1 = pos + 2;
        while (pos1 < text.Length && !(text[pos1] == '\r' || text[pos1] == '\n' || text[pos1] == '\u2028' || text[pos1] == '\u2029'))
          pos1++;
      }
      else if (pos + 1 < text.Length && text[pos] == '/' && text[pos + 1] == '*')
      {
        int close = text.IndexOf("*/", pos + 2, System.StringComparison.Ordinal);
        pos1 = close < 0 ? -1 : close + 2;
      }

      if (pos1 < 0 && __GENERATED_PEG__MaxRollback___comment__ < pos)
        __GENERATED_PEG__MaxRollback___comment__ = pos;
      return pos1;
    }

    private int __GENERATED_PEG__RULE__docComment__(int pos, ref PreParseElement result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__docComment__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__docComment__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__docComment__;
        return __GENERATED_PEG__Memeoize_End__docComment__;
      }
      __GENERATED_PEG__Memeoize_Pos__docComment__ = pos;

      PreParseElement inner = null;
      // inner is passed to both alternatives; only a success writes it, so after a failed first
      // try it is still null for the second.
      int pos1 = __GENERATED_PEG__RULE__singleLineDocComment__(pos, ref inner, text);
      if (pos1 < 0)
        pos1 = __GENERATED_PEG__RULE__delimitedDocComment__(pos, ref inner, text);

      __GENERATED_PEG__Memeoize_End__docComment__ = pos1;
      if (pos1 >= 0)
      {
        result = docComment(inner);
        __GENERATED_PEG__Memeoize_Res__docComment__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___docComment__ < pos)
        __GENERATED_PEG__MaxRollback___docComment__ = pos;
      return pos1;
    }

    /// <summary>
    /// Matches one "///" line and then every "///" line that follows it after one line break and
    /// horizontal spaces, as one doc comment. The end is the end of the last line's text.
    /// </summary>
    private int __GENERATED_PEG__RULE__singleLineDocComment__(int pos, ref PreParseElement result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__singleLineDocComment__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__singleLineDocComment__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__singleLineDocComment__;
        return __GENERATED_PEG__Memeoize_End__singleLineDocComment__;
      }
      __GENERATED_PEG__Memeoize_Pos__singleLineDocComment__ = pos;

      Location first = default(Location);
      List<Location> rest = null;

      // A doc comment needs at least one part here; the loop then adds the following lines.
      int pos1 = __GENERATED_PEG__RULE__singleLineDocCommentPart__(pos, ref first, text);
      if (pos1 >= 0)
      {
        rest = new List<Location>();
        Location part = default(Location);
        // Each pass takes exactly one line break, with "\r\n" counted as one, and then horizontal
        // spaces. A blank line puts another break where the part must start.
        while (pos1 < text.Length)
        {
          char ch = text[pos1];
          int next;
          if (ch == '\r')
            next = pos1 + 1 < text.Length && text[pos1 + 1] == '\n' ? pos1 + 2 : pos1 + 1;
          else if (ch == '\n' || ch == '\u2028' || ch == '\u2029')
            next = pos1 + 1;
          else
            break;
          // Only horizontal spaces are skipped, so an indented "///" on the next line still
          // continues the comment.
          while (next < text.Length)
          {
            ch = text[next];
            if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
                  || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
              break;
            next++;
          }
          // If no part starts there, pos1 stays at the end of the previous line's text and the
          // break is not consumed. For "/// a\n    /// b\nint" the match ends at 15.
          next = __GENERATED_PEG__RULE__singleLineDocCommentPart__(next, ref part, text);
          if (next < 0)
            break;
          rest.Add(part);
          pos1 = next;
        }
      }

      // rest is non-null whenever pos1 >= 0, which the action relies on when it inserts the first
      // part.
      __GENERATED_PEG__Memeoize_End__singleLineDocComment__ = pos1;
      if (pos1 >= 0)
      {
        result = singleLineDocComment(first, rest);
        // The location runs from the first part's start to the end of the last part's text; the
        // action's DocComment keeps each line's own location as well.
        result.Location = new Location(_parsingSource, first.StartPos, pos1);
        __GENERATED_PEG__Memeoize_Res__singleLineDocComment__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___singleLineDocComment__ < pos)
        __GENERATED_PEG__MaxRollback___singleLineDocComment__ = pos;
      return pos1;
    }

    /// <summary>
    /// Matches "/**" that no "/" follows, up to and including "*/"; "/**/" is a plain comment.
    /// </summary>
    private int __GENERATED_PEG__RULE__delimitedDocComment__(int pos, ref PreParseElement result, string text)
    {
      if (__GENERATED_PEG__Memeoize_Pos__delimitedDocComment__ == pos)
      {
        if (__GENERATED_PEG__Memeoize_End__delimitedDocComment__ >= 0)
          result = __GENERATED_PEG__Memeoize_Res__delimitedDocComment__;
        return __GENERATED_PEG__Memeoize_End__delimitedDocComment__;
      }
      __GENERATED_PEG__Memeoize_Pos__delimitedDocComment__ = pos;

      int pos1 = -1;
      if (pos + 3 < text.Length && string.CompareOrdinal(text, pos, "/**", 0, 3) == 0 && text[pos + 3] != '/')
      {
        int close = text.IndexOf("*/", pos + 3, System.StringComparison.Ordinal);
        pos1 = close < 0 ? -1 : close + 2;
      }

      __GENERATED_PEG__Memeoize_End__delimitedDocComment__ = pos1;
      if (pos1 >= 0)
      {
        result = delimitedDocComment(new NToken(pos, pos1));
        // The element and its single Location both cover the whole comment, from '/' to the
        // closing '/'.
        result.Location = new Location(_parsingSource, pos, pos1);
        __GENERATED_PEG__Memeoize_Res__delimitedDocComment__ = result;
      }
      else if (__GENERATED_PEG__MaxRollback___delimitedDocComment__ < pos)
        __GENERATED_PEG__MaxRollback___delimitedDocComment__ = pos;
      return pos1;
    }

    /// <summary>
    /// Fails where an identifier character stands at pos, so a keyword is not read out of a longer
    /// word; otherwise skips horizontal spaces, never a line break. No space is needed.
    /// </summary>
    private int __GENERATED_PEG__RULE__S__(int pos, string text)
    {
      // For "ifdef", S at the 'd' fails; for "if(" it succeeds with no space skipped, because '('
      // is not an identifier character.
      if (__GENERATED_PEG__RULE__identifierPartCharacters__(pos, text) >= 0)
        return -1;
      int pos2 = pos;
      while (pos2 < text.Length)
      {
        char ch = text[pos2];
        if (!(ch == '\t' || ch == '\v' || ch == '\f' || ch == ' ' || ch == '\u00A0' || ch == '\u1680' || ch == '\u180E'
              || (ch >= '\u2000' && ch <= '\u200A') || ch == '\u202F' || ch == '\u205F' || ch == '\u3000'))
          break;
        pos2++;
      }
      return pos2;
    }

    /// <summary>
    /// Matches one character that may go on an identifier: one that may start it, or a decimal
    /// digit, connecting, combining or formatting character.
    /// </summary>
    private int __GENERATED_PEG__RULE__identifierPartCharacters__(int pos, string text)
    {
      if (pos >= text.Length)
        return -1;
      char ch = text[pos];
      // The table is read as ascending pairs of lower and upper bounds. The loop stops at the
      // first lower bound above ch, so unsorted pairs would be missed.
      for (int i = 0; i < identifierStartRanges.Length && ch >= identifierStartRanges[i]; i += 2)
        if (ch <= identifierStartRanges[i + 1])
          return pos + 1;
      // Characters outside the table still pass if their category may continue an identifier. Each
      // UTF-16 code unit is checked on its own.
      switch (char.GetUnicodeCategory(ch))
      {
        case System.Globalization.UnicodeCategory.DecimalDigitNumber:
        case System.Globalization.UnicodeCategory.ConnectorPunctuation:
        case System.Globalization.UnicodeCategory.NonSpacingMark:
        case System.Globalization.UnicodeCategory.SpacingCombiningMark:
        case System.Globalization.UnicodeCategory.Format:
          return pos + 1;
        default:
          return -1;
      }
    }

    /// <summary>
    /// Runs the expression rule and throws away its value, for callers that need only the end
    /// position.
    /// </summary>
    private int __GENERATED_PEG__RULE__expression__(int pos, string text)
    {
      DirectiveExpression result = null;
      return __GENERATED_PEG__RULE__expression__(pos, ref result, text);
    }

    /// <summary>
    /// token must lie within the source text; Substring throws ArgumentOutOfRangeException
    /// otherwise.
    /// </summary>
    private string GetText(NToken token)
    {
      return _parsingSource.Text.Substring(token.StartPos, token.EndPos - token.StartPos);
    }

    /// <summary>
    /// None gives null, so directives without optional text store null rather than an empty string.
    /// </summary>
    private static string ValueOrNull(option<string> value)
    {
      return value is option<string>.Some some ? some.Value : null;
    }

    // Joins the operands left to right: "A || B || C" gives ((A || B) || C).
    private DirectiveExpression Fold(DirectiveExpression first, List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>> rest)
    {
      // With no pairs, first comes back unchanged, so a lone operand gets no binary node; each
      // operator's text is read from the source.
      foreach (var pair in rest)
        first = new DirectiveBinary(GetText(pair.Item1), first, pair.Item2);
      return first;
    }

    /// <summary>
    /// The start rule's list is returned as is; elements are already in source order.
    /// </summary>
    private List<PreParseElement> start(List<PreParseElement> elements) { return elements; }

    /// <summary>
    /// A plain comment becomes a new Comment; its token is not kept, and the element rule sets its
    /// location.
    /// </summary>
    private PreParseElement element(PreParseElement found, NToken comment) { return found ?? new Comment(); }

    private PreParseElement docComment(PreParseElement inner) { return inner; }

    /// <summary>
    /// Builds a DocComment from the first line's Location followed by the rest, one Location per
    /// line.
    /// </summary>
    private PreParseElement singleLineDocComment(Location first, List<Location> rest)
    {
      // Inserting at index 0 changes the list the rule built, which belongs to this call, and
      // keeps the lines in source order.
      rest.Insert(0, first);
      return new DocComment(rest);
    }

    private PreParseElement delimitedDocComment(NToken token)
    {
      return new DocComment(new List<Location> { new Location(_parsingSource, token.StartPos, token.EndPos) });
    }

    /// <summary>
    /// A line's location runs from its start token to the end of its body, which takes in the "///"
    /// and the text but not the line break.
    /// </summary>
    private Location singleLineDocCommentPart(NToken start, NToken body)
    {
      return new Location(_parsingSource, start.StartPos, body.EndPos);
    }

    // The directive is the element itself, so the callers can set its location from the '#'.
    private PreParseElement directive(NToken hash, Directive body) { return body; }

    /// <summary>
    /// The line break token is dropped; the element keeps the location its own rule gave it.
    /// </summary>
    private PreParseElement directiveFromNewLine(NToken lineBreak, PreParseElement element) { return element; }

    /// <summary>
    /// The keyword token is dropped; the rule that calls this action sets the location from it.
    /// </summary>
    private Directive ifDirective(NToken keyword, DirectiveExpression condition) { return new IfDirective(condition); }

    private Directive elifDirective(NToken keyword, DirectiveExpression condition) { return new ElifDirective(condition); }

    private Directive elseDirective(NToken keyword) { return new ElseDirective(); }

    private Directive endifDirective(NToken keyword) { return new EndifDirective(); }

    /// <summary>
    /// The cast expects a DirectiveSymbol, such as the symbol action below builds; any other
    /// expression type throws InvalidCastException.
    /// </summary>
    private Directive defineDirective(NToken keyword, DirectiveExpression symbol) { return new DefineDirective(((DirectiveSymbol)symbol).Name); }

    private Directive undefDirective(NToken keyword, DirectiveExpression symbol) { return new UndefDirective(((DirectiveSymbol)symbol).Name); }

    /// <summary>
    /// Reads the line number from the source text and keeps the optional file name.
    /// </summary>
    private Directive lineNumberDirective(NToken keyword, NToken number, option<string> file)
    {
      // int.Parse throws FormatException or OverflowException when the number text is not a valid
      // Int32; a missing file name gives null.
      return new LineNumberDirective(int.Parse(GetText(number)), ValueOrNull(file));
    }

    private Directive lineHiddenDirective(NToken keyword, NToken hidden) { return new LineHiddenDirective(); }

    private Directive lineDefaultDirective(NToken keyword, NToken defaultToken) { return new LineDefaultDirective(); }

    /// <summary>
    /// A missing message gives null; a message that is present arrives already trimmed by the
    /// message action.
    /// </summary>
    private Directive errorDirective(NToken keyword, option<string> message) { return new ErrorDirective(ValueOrNull(message)); }

    private Directive warningDirective(NToken keyword, option<string> message) { return new WarningDirective(ValueOrNull(message)); }

    private Directive regionDirective(NToken keyword, option<string> title) { return new RegionDirective(ValueOrNull(title)); }

    private Directive endregionDirective(NToken keyword, option<string> title) { return new EndregionDirective(ValueOrNull(title)); }

    private Directive pragmaDirective(NToken keyword, string text) { return new PragmaDirective(text); }

    private Directive invalidDirective(string text) { return new InvalidDirective(text); }

    /// <summary>
    /// TrimEnd drops trailing whitespace, so "#error  oops   " stores "oops" after the leading
    /// spaces the rule itself skips.
    /// </summary>
    private string message(NToken token) { return GetText(token).TrimEnd(); }

    /// <summary>
    /// Only the body between the quotes is kept; the quote tokens are dropped.
    /// </summary>
    private string fileName(NToken openQuote, NToken body, NToken closeQuote) { return GetText(body); }

    /// <summary>
    /// The symbol's name is the exact source text of its token, with no case change.
    /// </summary>
    private DirectiveExpression symbol(NToken name) { return new DirectiveSymbol(GetText(name)); }

    /// <summary>
    /// Anything other than "true" gives false; the boolLiteral rule matches only "true" or "false".
    /// </summary>
    private DirectiveExpression boolLiteral(NToken literal) { return new DirectiveLiteral(GetText(literal) == "true"); }

    /// <summary>
    /// Returns the inner condition, so "(A)" and "A" build the same tree.
    /// </summary>
    private DirectiveExpression braceExpression(NToken open, DirectiveExpression expr, NToken close) { return expr; }

    /// <summary>
    /// Passes the literal, symbol or bracketed condition through unchanged.
    /// </summary>
    private DirectiveExpression primaryExpression(DirectiveExpression inner) { return inner; }

    // One "not" per "!", the last "!" innermost.
    private DirectiveExpression unaryExpression(List<NToken> operators, DirectiveExpression operand)
    {
      // "!!A" gives DirectiveNot(DirectiveNot(A)); an empty list returns the operand itself.
      for (int i = operators.Count - 1; i >= 0; i--)
        operand = new DirectiveNot(operand);
      return operand;
    }

    /// <summary>
    /// The three binary levels share Fold, so each groups left to right. Precedence comes only from
    /// which rule calls which, as equality does by reading unary operands.
    /// </summary>
    private DirectiveExpression equalityExpression(DirectiveExpression first, List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>> rest) { return Fold(first, rest); }

    private DirectiveExpression andExpression(DirectiveExpression first, List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>> rest) { return Fold(first, rest); }

    private DirectiveExpression orExpression(DirectiveExpression first, List<Nemerle.Builtins.Tuple<NToken, DirectiveExpression>> rest) { return Fold(first, rest); }

    /// <summary>
    /// The top-level rule adds no node of its own.
    /// </summary>
    private DirectiveExpression expression(DirectiveExpression e) { return e; }
  }
}
