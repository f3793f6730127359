using System;
using System.Reflection;
using System.Windows.Forms;
using AMS.TextBox;
using Xunit;

namespace beltatra.Tests
{
    // The stand-in AMS.TextBox boxes, only for the rules that the suite's forms rest on.
    public class AmsTextBoxTests
    {
        private const int amsValid = 513, amsNotEmpty = 1026, amsFullInput = 2052;

        // Types each key as the user would: the box's KeyPress handlers may refuse it.
        private static void Type(TextBox box, string keys)
        {
            var onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char key in keys)
            {
                var e = new KeyPressEventArgs(key);
                onKeyPress.Invoke(box, new object[] { e });
                if (!e.Handled)
                {
                    box.SelectionStart = box.Text.Length;
                    box.SelectedText = key.ToString();
                }
            }
        }

        // LimitDialog's BIC and OpenDayProcessDlg's document number: OK converts the text with
        // Convert.ToInt64, so the box takes digits only and checks range, emptiness and length.
        [Fact]
        public void IntegerBoxTakesDigitsOnlyAndChecksItsFlags()
        {
            var box = new IntegerTextBox { AllowNegative = false, MaxWholeDigits = 9, RangeMin = 1, RangeMax = 999999999 };
            Type(box, "-12a.3 4");
            Assert.Equal("1234", box.Text);
            Type(box, "567890");
            Assert.Equal("123456789", box.Text);

            box.ModifyFlags(amsValid | amsFullInput, true);
            Assert.True(box.Validate());
            box.Text = "12345678";
            Assert.False(box.Validate());
            box.Text = "000000000";
            Assert.False(box.Validate());

            box.Text = "";
            Assert.True(box.Validate());
            box.ModifyFlags(amsNotEmpty, true);
            Assert.False(box.Validate());
            box.ModifyFlags(amsNotEmpty, false);
            Assert.True(box.Validate());
        }

        // DateRangeFilter (full input) and ED540Form's Date.Value: a part-typed date is invalid,
        // a whole one reads back as the same day, also through the culture's own parsing.
        [Fact]
        public void DateBoxWithFullInputIsInvalidUntilComplete()
        {
            var box = new DateTextBox();
            box.ModifyFlags(amsFullInput, true);
            box.Value = new DateTime(2024, 3, 15);
            string whole = box.Text;
            Assert.Equal(new DateTime(2024, 3, 15), DateTime.Parse(whole));

            box.Text = "";
            Type(box, whole.Substring(0, 4) + "x");
            Assert.Equal(whole.Substring(0, 4), box.Text);
            Assert.Null(box.Value);
            Assert.False(box.Validate());

            Type(box, whole.Substring(4));
            Assert.True(box.Validate());
            Assert.Equal(new DateTime(2024, 3, 15), box.Value);
        }
    }
}
