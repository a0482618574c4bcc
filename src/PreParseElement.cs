/*
 * Node types that PreParser returns: plain comments, doc comments and one class per directive
 * kind, each spanning its text through Located. Each directive that carries a value keeps it as
 * one string, or as a line number and file name. Comment, ElseDirective, EndifDirective,
 * LineHiddenDirective and LineDefaultDirective hold only their span. Conditions of #if and #elif
 * form a separate DirectiveExpression tree, which is not Located and so has no positions. Its
 * ToString brackets every operator to show how precedence was resolved.
 */
using Nemerle.Peg;
using System.Collections.Generic;

namespace CSharpParser
{
  /// <summary>A directive, comment or doc comment found by PreParser, with its place in the text.</summary>
  public abstract class PreParseElement : Located
  {
  }

  public sealed class Comment : PreParseElement
  {
  }

  /// <summary>A delimited doc comment, or consecutive "///" lines, one part a line.</summary>
  public sealed class DocComment : PreParseElement
  {
    /// <summary>
    /// One Location per part. In the tests, "/// a\n  /// b" gives parts 0-5 and 8-13 inside an
    /// element spanning 0-13, so the indentation between lines is inside the element but in no
    /// part.
    /// </summary>
    public DocComment(List<Location> parts) { Parts = parts; }
    public List<Location> Parts { get; }
  }

  public abstract class Directive : PreParseElement
  {
  }

  public sealed class IfDirective : Directive
  {
    public IfDirective(DirectiveExpression condition) { Condition = condition; }
    public DirectiveExpression Condition { get; }
  }

  public sealed class ElifDirective : Directive
  {
    public ElifDirective(DirectiveExpression condition) { Condition = condition; }
    public DirectiveExpression Condition { get; }
  }

  public sealed class ElseDirective : Directive
  {
  }

  public sealed class EndifDirective : Directive
  {
  }

  public sealed class DefineDirective : Directive
  {
    public DefineDirective(string symbol) { Symbol = symbol; }
    public string Symbol { get; }
  }

  public sealed class UndefDirective : Directive
  {
    public UndefDirective(string symbol) { Symbol = symbol; }
    public string Symbol { get; }
  }

  public sealed class LineNumberDirective : Directive
  {
    public LineNumberDirective(int line, string fileName) { Line = line; FileName = fileName; }
    public int Line { get; }
    public string FileName { get; }
  }

  public sealed class LineHiddenDirective : Directive
  {
  }

  public sealed class LineDefaultDirective : Directive
  {
  }

  public sealed class ErrorDirective : Directive
  {
    public ErrorDirective(string message) { Message = message; }
    public string Message { get; }
  }

  public sealed class WarningDirective : Directive
  {
    /// <summary>
    /// The tests show the trailing spaces of "#warning with text  " are dropped from Message but
    /// kept in the element's span, 7-27.
    /// </summary>
    public WarningDirective(string message) { Message = message; }
    public string Message { get; }
  }

  public sealed class RegionDirective : Directive
  {
    public RegionDirective(string title) { Title = title; }
    public string Title { get; }
  }

  public sealed class EndregionDirective : Directive
  {
    public EndregionDirective(string title) { Title = title; }
    public string Title { get; }
  }

  public sealed class PragmaDirective : Directive
  {
    public PragmaDirective(string text) { Text = text; }
    public string Text { get; }
  }

  public sealed class InvalidDirective : Directive
  {
    /// <summary>
    /// Holds the text after '#' for a line that is no well-formed directive, e.g. "foo bar",
    /// "define A B", or "errorx", where a keyword runs into a longer word.
    /// </summary>
    public InvalidDirective(string text) { Text = text; }
    public string Text { get; }
  }

  /// <summary>A condition of #if or #elif; ToString() prints it fully bracketed.</summary>
  public abstract class DirectiveExpression
  {
  }

  public sealed class DirectiveSymbol : DirectiveExpression
  {
    public DirectiveSymbol(string name) { Name = name; }
    public string Name { get; }
    public override string ToString() => Name;
  }

  public sealed class DirectiveLiteral : DirectiveExpression
  {
    public DirectiveLiteral(bool value) { Value = value; }
    public bool Value { get; }
    /// <summary>
    /// Prints in lower case. Only the whole word parses to a literal: "#if truex" yields the symbol
    /// truex.
    /// </summary>
    public override string ToString() => Value ? "true" : "false";
  }

  public sealed class DirectiveNot : DirectiveExpression
  {
    public DirectiveNot(DirectiveExpression operand) { Operand = operand; }
    public DirectiveExpression Operand { get; }
    /// <summary>
    /// "!C" prints "(!C)".
    /// </summary>
    public override string ToString() => "(!" + Operand + ")";
  }

  public sealed class DirectiveBinary : DirectiveExpression
  {
    public DirectiveBinary(string op, DirectiveExpression left, DirectiveExpression right) { Operator = op; Left = left; Right = right; }
    public string Operator { get; }
    public DirectiveExpression Left { get; }
    public DirectiveExpression Right { get; }
    /// <summary>
    /// Operator keeps its source spelling: "||", "&amp;&amp;", "==" or "!=". "A || B &amp;&amp; !C"
    /// prints "(A || (B &amp;&amp; (!C)))", showing &amp;&amp; binds tighter.
    /// </summary>
    public override string ToString() => "(" + Left + " " + Operator + " " + Right + ")";
  }
}
