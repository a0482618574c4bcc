/*
 * xUnit tests that parse a text with Parser and compare the fully bracketed ToString output. They
 * pin how a bracketed name is judged to be a cast or an operand, how binary precedence nests, how
 * from-select queries print with or without a variable type, and that failed parses give null. The
 * helper uses ?. so that a failed parse yields null and no exception.
 */
using Nemerle.Peg;
using Xunit;

namespace CSharpParser.Tests
{
    public class ParserTests
    {
        private static string Parse(string text) => new Parser().Parse(new SourceSnapshot(text))?.ToString();

        [Theory]
        [InlineData("(int)-1", "((int)(-1))")]
        [InlineData("(int?)x", "((int?)x)")]
        [InlineData("(string[])o", "((string[])o)")]
        public void CastToPredefinedOrSpecifiedType(string text, string expected)
        {
            Assert.Equal(expected, Parse(text));
        }

        /// <summary>
        /// These pair with the next theory. "(T)-1" and "(T)&amp;x" are casts, while "(x) - y" and
        /// "(x)&amp;&amp;y" are binary expressions.
        /// </summary>
        [Theory]
        [InlineData("(T)x", "((T)x)")]
        [InlineData("(T)~x", "((T)(~x))")]
        [InlineData("(T)!x", "((T)(!x))")]
        [InlineData("(T)(x)", "((T)x)")]
        [InlineData("(T)@x", "((T)x)")]
        [InlineData("(T)-1", "((T)(-1))")]
        [InlineData("(T)&x", "((T)(&x))")]
        public void CastToPlainTypeByWhatFollows(string text, string expected)
        {
            Assert.Equal(expected, Parse(text));
        }

        /// <summary>
        /// A lone "(x)" loses its brackets and becomes just the name.
        /// </summary>
        [Theory]
        [InlineData("(x)&&y", "(x && y)")]
        [InlineData("(x)!=y", "(x != y)")]
        [InlineData("(x) - y", "(x - y)")]
        [InlineData("(x)", "x")]
        public void BracketedOperandIsNoCast(string text, string expected)
        {
            Assert.Equal(expected, Parse(text));
        }

        [Theory]
        [InlineData("from x in xs select x", "(from x in xs select x)")]
        [InlineData("from int x in xs select x * 2", "(from int x in xs select (x * 2))")]
        [InlineData("from A.B x in xs select x", "(from A.B x in xs select x)")]
        public void FromClauseWithOrWithoutType(string text, string expected)
        {
            Assert.Equal(expected, Parse(text));
        }

        [Fact]
        public void BinaryOperatorsByPrecedenceAndParserReuse()
        {
            // One parser serves both texts, so the second result must not depend on state left by
            // the first parse.
            var parser = new Parser();
            Assert.Equal("(((a + (b * c)) == d) && e)", parser.Parse(new SourceSnapshot("a + b * c == d && e")).ToString());
            Assert.Equal("(((int?)x) + ((T)(-1)))", parser.Parse(new SourceSnapshot("(int?)x + (T)-1")).ToString());
        }

        /// <summary>
        /// An unclosed bracket and a from clause without "in" both give null.
        /// </summary>
        [Theory]
        [InlineData("(int")]
        [InlineData("from x xs select x")]
        public void NotAnExpressionGivesNull(string text)
        {
            Assert.Null(Parse(text));
        }
    }
}
