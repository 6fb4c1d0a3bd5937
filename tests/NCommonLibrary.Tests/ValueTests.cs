/*
 * Checks value conversions that fall back to defaults, SQL escaping and quoting, numeric text
 * parsing, email checks and percentage window sizing.
 */
using System;
using System.Drawing;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class ValueTests
    {
        [Fact]
        public void ConversionsGiveDefaultsForEmptyAndBadValues()
        {
            Assert.Equal(7.0, "7".ToDouble());
            // Text that cannot be parsed, empty text and DBNull all give 0.
            Assert.Equal(0.0, "abc".ToDouble());
            Assert.Equal(0.0, "".ToDouble());
            Assert.Equal(0.0, DBNull.Value.ToDouble());
            Assert.Equal(12, "12".ToInt());
            Assert.Equal(0, "x".ToInt());
            Assert.Equal(0, DBNull.Value.ToInt());
            Assert.Equal("1", true.ToBitString());
            Assert.Equal("0", "False".ToBitString());
            // DBNull and empty text become the SQL keyword NULL, not "0".
            Assert.Equal("NULL", DBNull.Value.ToBitString());
            Assert.Equal("NULL", "".ToBitString());
            Assert.True(1.ToBool());
            Assert.False(0.ToBool());
            Assert.False(DBNull.Value.ToBool());
            // Only the text "true" in any case counts as true, so "yes" is false.
            Assert.False("yes".ToBool());
            Assert.True("true".ToBool());
            Assert.False("False".ToBool());
        }

        [Fact]
        public void SqlTextIsEscapedAndQuoted()
        {
            Assert.Equal("O''Brien", "O'Brien".ValidateStringForDb());
            // The flag decides whether empty text becomes NULL or stays empty.
            Assert.Equal("NULL", "".ValidateStringForDb(true));
            Assert.Equal("", "".ValidateStringForDb(false));
            // The AQ forms escape the text first and then wrap it in quotes.
            Assert.Equal("'O''B'", "O'B".ValidateStringForDbAQ());
            NInputValidater validater = new NInputValidater();
            Assert.Equal("O''B", validater.ValidateString("O'B"));
            Assert.Equal("'O''B'", validater.ValidateStringAQ("O'B"));
            Assert.Equal("'x'", NInputValidater.StringAQ("'x"));
            // Empty text gives 0, while text that is not a number gives -1.
            Assert.Equal(0, NNumeric.GetNumericTextValue(""));
            Assert.Equal(12, NNumeric.GetNumericTextValue("12"));
            Assert.Equal(-1, NNumeric.GetNumericTextValue("twelve"));
            Assert.True("a.b_c@example.com".IsValidEmail());
            Assert.False("not an email".IsValidEmail());
            // An address whose domain is just "b" is rejected.
            Assert.False("a@b".IsValidEmail());
        }

        [Fact]
        public void PercentageWindowScalesEachSide()
        {
            // Each side is scaled on its own: 50% of 200 is 100 and 25% of 100 is 25. The location
            // on the next line uses the same arithmetic, giving 50,25.
            Assert.Equal(new Size(100, 25), NCommonFunctions.GetPercentageWindow(new Size(200, 100), 50, 25));
            Assert.Equal(new Point(50, 25), NCommonFunctions.GetPercentageLocation(new Size(200, 100), 25, 25));
        }
    }
}
