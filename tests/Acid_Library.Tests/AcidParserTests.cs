/*
 * Pins ParseSimple results for a fixed parser: signed terms, p-to-i groups, the letters w and o,
 * and a first argument whose length changes how "3845" reads, plus the exceptions for empty and
 * truncated input.
 */
using System;
using Acid_Library;
using Xunit;

namespace Acid_Library.Tests
{
    public class AcidParserTests
    {
        [Fact]
        public void EvaluatesGroupsAndSigns()
        {
            // Reading p and i as brackets, -2+(7-1) gives 4.
            Assert.Equal("4", new AcidParser("abcd", "x").ParseSimple("-2+p7-1i"));
        }

        /// <summary>
        /// "10-3-2" giving 5 shows left-to-right subtraction.
        /// </summary>
        [Theory]
        [InlineData("7-10", "-3")]
        [InlineData("10-3-2", "5")]
        [InlineData("7w3+1", "1")]
        [InlineData("p2+p3+1ii-1", "5")]
        [InlineData("5--3", "8")]
        [InlineData("5+-3", "2")]
        [InlineData("2+p-3+1i", "0")]
        [InlineData("7o3", "13")]
        public void FollowsTheRules(string expression, string expected)
        {
            Assert.Equal(expected, new AcidParser("abcd", "x").ParseSimple(expression));
        }

        [Fact]
        public void NameLengthPicksTheSymbolSet()
        {
            // A five-letter first argument yields "48", but a four-letter one returns "3845"
            // unchanged.
            Assert.Equal("48", new AcidParser("alice", "x").ParseSimple("3845"));
            Assert.Equal("3845", new AcidParser("abcd", "x").ParseSimple("3845"));
        }

        [Fact]
        public void BadInputThrows()
        {
            var parser = new AcidParser("abcd", "x");
            Assert.Throws<IndexOutOfRangeException>(() => parser.ParseSimple(""));
            Assert.Throws<FormatException>(() => parser.ParseSimple("3+"));
        }
    }
}
