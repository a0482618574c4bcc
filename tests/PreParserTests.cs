/*
 * Tests for PreParser that flatten each element to "Kind start-end value", so spans and values are
 * checked together in one array. They cover condition precedence, keyword boundaries, one symbol
 * per #define or #undef, the three #line forms, message directives, and comments next to string
 * and char literals. They also check that the rollback report covers only the latest parse.
 */
using System.Linq;
using Nemerle.Peg;
using Xunit;

namespace CSharpParser.Tests
{
  public class PreParserTests
  {
    // Each element as "Kind start-end value", where value is what its node holds.
    private static string[] Parse(string text)
    {
      // String concatenation turns a null value into nothing. A DocComment lists its part spans
      // separated by commas.
      return new PreParser().Parse(new SourceSnapshot(text)).Select(e => e.GetType().Name + " " + e.StartPos + "-" + e.EndPos + " " + e switch
      {
        IfDirective d => d.Condition.ToString(),
        ElifDirective d => d.Condition.ToString(),
        DefineDirective d => d.Symbol,
        UndefDirective d => d.Symbol,
        LineNumberDirective d => d.Line + " " + d.FileName,
        ErrorDirective d => d.Message,
        WarningDirective d => d.Message,
        RegionDirective d => d.Title,
        EndregionDirective d => d.Title,
        PragmaDirective d => d.Text,
        InvalidDirective d => d.Text,
        DocComment d => string.Join(",", d.Parts.Select(p => p.StartPos + "-" + p.EndPos)),
        _ => ""
      } ?? "(none)").ToArray();
    }

    [Fact]
    public void ConditionsKeepPrecedenceAndEndBeforeAComment()
    {
      // Directive spans stop before the line break. "#endif " spans 46-52, so the trailing space
      // is excluded, and the comment after it is a separate element, 53-60.
      Assert.Equal(new[]
      {
        "IfDirective 0-16 (A || (B && (!C)))",
        "ElifDirective 17-39 ((A == true) != B)",
        "ElseDirective 40-45 ",
        "EndifDirective 46-52 ",
        "Comment 53-60 ",
      }, Parse("#if A || B && !C\n#elif (A == true) != B\n#else\n#endif // done"));
    }

    [Fact]
    public void KeywordsNeedNoSpaceButAreNotReadOutOfLongerWords()
    {
      // "#if(A)" needs no space after the keyword, but "#errorx" and "#elifA" are invalid rather
      // than read as error or elif.
      Assert.Equal(new[]
      {
        "IfDirective 0-6 A",
        "IfDirective 7-15 true",
        "IfDirective 16-25 truex",
        "InvalidDirective 26-33 errorx",
        "InvalidDirective 34-40 elifA",
      }, Parse("#if(A)\n#if true\n#if truex\n#errorx\n#elifA"));
      // The type check is needed because a symbol named true would print the same text as the
      // literal.
      Assert.IsType<DirectiveLiteral>(((IfDirective)new PreParser().Parse(new SourceSnapshot("#if true\n"))[0]).Condition);
    }

    [Fact]
    public void DefineAndUndefTakeOneSymbol()
    {
      Assert.Equal(new[] { "DefineDirective 0-9 A", "UndefDirective 10-18 A", "InvalidDirective 19-30 define A B" },
        Parse("#define A\n#undef A\n#define A B"));
    }

    [Fact]
    public void LineDirectives()
    {
      Assert.Equal(new[] { "LineNumberDirective 0-15 10 a.cs", "LineHiddenDirective 16-28 ", "LineDefaultDirective 29-42 " },
        Parse("#line 10 \"a.cs\"\n#line hidden\n#line default"));
    }

    [Fact]
    public void MessageDirectivesAndInvalidOnes()
    {
      Assert.Equal(new[]
      {
        "ErrorDirective 0-6 ",
        "WarningDirective 7-27 with text",
        "RegionDirective 28-41 Title",
        "EndregionDirective 42-52 ",
        "PragmaDirective 53-81 warning disable 1591",
        "InvalidDirective 82-90 foo bar",
      }, Parse("#error\n#warning with text  \n#region Title\n#endregion\n#pragma warning disable 1591\n#foo bar"));
    }

    [Fact]
    public void CommentsDocCommentsAndLiterals()
    {
      Assert.Equal(new[]
      {
        "DocComment 0-13 0-5,8-13",
        "DocComment 16-24 16-24",
        "Comment 27-31 ",
        "Comment 56-62 ",
        "IfDirective 65-70 A",
      }, Parse("/// a\n  /// b\nx /** d */ y /**/ z\ns = \"// no\"; c = '\"'; // yes\n  #if A\nx #if B /* open"));
    }

    [Fact]
    public void MaxRollbackReportsTheFurthestFailureOfTheLatestParse()
    {
      var parser = new PreParser();
      // This earlier parse fails further along its text, and the later report must not include it.
      parser.Parse(new SourceSnapshot("#if B       // x"));
      var elements = parser.Parse(new SourceSnapshot("#if A\n"));
      var rollback = parser.GetMaxRollbackPosAndIds();
      Assert.Equal("A", ((IfDirective)Assert.Single(elements)).Condition.ToString());
      // directive (id 51) failed after the line break, at the end of the text.
      Assert.Equal(6, rollback.Item1);
      Assert.Equal(new[] { 51 }, rollback.Item2);
    }
  }
}
