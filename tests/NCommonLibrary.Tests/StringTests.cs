/*
 * Checks the string extension helpers for cutting, case, quoting, joining, Base64 and formatting,
 * each against a small fixed input.
 */
using System.Collections.Generic;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class StringTests
    {
        [Fact]
        public void StringHelpersCutQuoteAndJoin()
        {
            // With a count, Right and Left take that many characters from the end.
            Assert.Equal("b.c", "a.b.c".Right(3));
            Assert.Equal("a.", "a.b.c".Left(2));
            // With a char, Right returns the text after the nth occurrence from the start. Left
            // returns the text before the nth occurrence from the end.
            Assert.Equal("b.c", "a.b.c".Right('.', 1));
            Assert.Equal("c", "a.b.c".Right('.', 2));
            Assert.Equal("a.b", "a.b.c".Left('.', 1));
            Assert.Equal("a", "a.b.c".Left('.', 2));
            Assert.Equal("Bnn", "Banana".RemoveChar('a'));
            // The flag makes removal ignore case. Without it, 'b' does not match 'B'.
            Assert.Equal("Banana", "Banana".RemoveChar('b', false));
            Assert.Equal("anana", "Banana".RemoveChar('b', true));
            // Between drops the given number of characters from each end.
            Assert.Equal("abc", "[abc]".Between(1, 1));
            Assert.Equal("Hello", "hello".UperFirstLetter());
            Assert.Equal("", "".UperFirstLetter());
            Assert.Equal("x", "'x'".RemoveQuotes());
            // RemoveQuotes strips a quote at either end, and AddQuotes adds only the missing ones.
            Assert.Equal("x", "x'".RemoveQuotes());
            Assert.Equal("'x'", "x".AddQuotes());
            Assert.Equal("'x'", "'x".AddQuotes());
            Assert.Equal("a,b", new List<string> { "a", "b" }.ToCommaSeprated());
            Assert.Equal("'a','b'", new List<string> { "a", "b" }.ToCommaSepratedWithQuotes());
            Assert.True("Hello".ContainsIgnorecase("hEL"));
            Assert.False("Hello".ContainsIgnorecase("lo!"));
            Assert.Equal("YWI=", "ab".ToBase64());
            Assert.Equal("héllo ünï", "héllo ünï".ToBase64().StringFromBase64());
            Assert.Equal("00042", ((object)42).ToString("D5"));
            // An invalid format string gives "" instead of throwing.
            Assert.Equal("", ((object)42).ToString("{"));
            Assert.Equal("00042", "42".Format("D5"));
            Assert.Equal("3.14", "3.14159".Format("0.00"));
            // Text that is not a number comes back unchanged.
            Assert.Equal("abc", "abc".Format("0.00"));
        }
    }
}
