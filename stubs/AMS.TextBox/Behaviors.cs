// Stand-in for the third-party AMS.TextBox masked text box controls, which no registry serves.
// Own code written from the suite's callers, with only the members they use: the input rules
// (behaviors) that the boxes in TextBoxes.cs and LimitDialog's plain Summa box run on.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using WinTextBox = System.Windows.Forms.TextBox;

namespace AMS.TextBox
{
	/// <summary>
	/// The input rules of one text box: the keys it lets through, and the flags that say what
	/// makes its text valid. An invalid box keeps the focus when the user leaves it, and
	/// Validate() tells the form.
	/// </summary>
	public abstract class Behavior
	{
		// The flag values the forms pass to ModifyFlags (their amsValid, amsNotEmpty and
		// amsFullInput constants). Other bits in Flags are kept but mean nothing here.
		private const int ValidFlag = 513, NotEmptyFlag = 1026, FullInputFlag = 2052;

		protected readonly WinTextBox textBox;

		protected Behavior(WinTextBox textBox, int flags)
		{
			this.textBox = textBox;
			Flags = flags;
			textBox.KeyPress += OnKeyPress;
			textBox.Validating += OnValidating;
		}

		public int Flags { get; set; }

		public void ModifyFlags(int flags, bool addOrRemove)
		{
			Flags = addOrRemove ? Flags | flags : Flags & ~flags;
		}

		/// <summary>
		/// Empty text fails only the not-empty flag; other text must be complete under the
		/// full-input flag and a value in range under the valid flag.
		/// </summary>
		public bool IsValid
		{
			get
			{
				string text = textBox.Text;
				if (text.Length == 0)
				{
					return !Has(NotEmptyFlag);
				}
				return (!Has(FullInputFlag) || IsComplete(text)) && (!Has(ValidFlag) || IsValidText(text));
			}
		}

		/// <summary>
		/// True when the text meets the flags; otherwise the box takes the focus with its text
		/// selected.
		/// </summary>
		public bool Validate()
		{
			if (IsValid)
			{
				return true;
			}
			textBox.Focus();
			textBox.SelectAll();
			return false;
		}

		/// <summary>
		/// Sets or clears the flags, then validates (LimitDialog turns the not-empty flag on for
		/// its check this way).
		/// </summary>
		public bool Validate(int flags, bool addOrRemove)
		{
			ModifyFlags(flags, addOrRemove);
			return Validate();
		}

		/// <summary>
		/// Whether the text may stand while it is typed.
		/// </summary>
		protected abstract bool Accepts(string text);

		protected virtual bool IsComplete(string text)
		{
			return true;
		}

		protected virtual bool IsValidText(string text)
		{
			return Accepts(text);
		}

		private bool Has(int flag)
		{
			return (Flags & flag) == flag;
		}

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (char.IsControl(e.KeyChar))
			{
				return;
			}
			string text = textBox.Text;
			int start = Math.Min(textBox.SelectionStart, text.Length);
			int end = Math.Min(start + textBox.SelectionLength, text.Length);
			if (!Accepts(text.Substring(0, start) + e.KeyChar + text.Substring(end)))
			{
				e.Handled = true;
			}
		}

		private void OnValidating(object sender, CancelEventArgs e)
		{
			if (!IsValid)
			{
				e.Cancel = true;
			}
		}
	}

	/// <summary>
	/// A decimal number in the current culture: an optional minus, at most MaxWholeDigits
	/// digits, at most MaxDecimalPlaces after the decimal separator; valid within
	/// RangeMin..RangeMax; complete when all whole digits are typed.
	/// </summary>
	public class NumericBehavior : Behavior
	{
		public NumericBehavior(WinTextBox textBox, int flags) : base(textBox, flags)
		{
		}

		public bool AllowNegative { get; set; } = true;

		public int MaxWholeDigits { get; set; } = 28;

		public int MaxDecimalPlaces { get; set; } = 2;

		/// <summary>
		/// With a count above 0 the text may hold the culture's group separators.
		/// </summary>
		public int DigitsInGroup { get; set; }

		/// <summary>
		/// Text the value may start with, such as a currency sign.
		/// </summary>
		public string Prefix { get; set; } = string.Empty;

		public decimal RangeMin { get; set; } = decimal.MinValue;

		public decimal RangeMax { get; set; } = decimal.MaxValue;

		protected override bool Accepts(string text)
		{
			return Split(text, out _, out _);
		}

		protected override bool IsComplete(string text)
		{
			return Split(text, out string whole, out _) && whole.Length == MaxWholeDigits;
		}

		protected override bool IsValidText(string text)
		{
			return Accepts(text)
				&& decimal.TryParse(Strip(text), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out decimal value)
				&& value >= RangeMin && value <= RangeMax;
		}

		private string Strip(string text)
		{
			if (!string.IsNullOrEmpty(Prefix) && text.StartsWith(Prefix, StringComparison.Ordinal))
			{
				text = text.Substring(Prefix.Length);
			}
			return DigitsInGroup > 0 ? text.Replace(NumberFormatInfo.CurrentInfo.NumberGroupSeparator, string.Empty) : text;
		}

		/// <summary>
		/// Splits the text into its whole and decimal digits; false when it breaks a rule.
		/// </summary>
		private bool Split(string text, out string whole, out string fraction)
		{
			string number = Strip(text);
			if (number.StartsWith("-", StringComparison.Ordinal) && AllowNegative)
			{
				number = number.Substring(1);
			}
			string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			int point = number.IndexOf(separator, StringComparison.Ordinal);
			whole = point < 0 ? number : number.Substring(0, point);
			fraction = point < 0 ? string.Empty : number.Substring(point + separator.Length);
			return (point < 0 || MaxDecimalPlaces > 0)
				&& whole.Length <= MaxWholeDigits && fraction.Length <= MaxDecimalPlaces
				&& (whole + fraction).All(c => c >= '0' && c <= '9');
		}
	}

	/// <summary>
	/// A money sum in a plain TextBox (LimitDialog's Summa): not negative, with kopecks as two
	/// decimal places.
	/// </summary>
	public class SumBehavior : NumericBehavior
	{
		public SumBehavior(WinTextBox textBox, int flags) : base(textBox, flags)
		{
			AllowNegative = false;
			MaxDecimalPlaces = 2;
		}
	}

	/// <summary>
	/// A date, a time or both, typed into a fixed mask: the current culture's date order and
	/// separator with full-width fields (dd.MM.yyyy), so that the culture's own parsing reads
	/// the text back, and HH:mm or HH:mm:ss. Valid when it is a real moment within
	/// RangeMin..RangeMax; complete when the mask is filled.
	/// </summary>
	public class DateTimeBehavior : Behavior
	{
		private readonly bool hasDate, hasTime;
		private bool showSeconds = true;
		private string mask;

		public DateTimeBehavior(WinTextBox textBox, int flags, bool hasDate, bool hasTime) : base(textBox, flags)
		{
			this.hasDate = hasDate;
			this.hasTime = hasTime;
			mask = MakeMask();
		}

		public DateTime RangeMin { get; set; } = DateTime.MinValue;

		public DateTime RangeMax { get; set; } = DateTime.MaxValue;

		public bool ShowSeconds
		{
			get { return showSeconds; }
			set { showSeconds = value; mask = MakeMask(); }
		}

		/// <summary>
		/// The moment in the text, or null while it is empty or not a whole date or time.
		/// </summary>
		public DateTime? Value
		{
			get { return Parse(textBox.Text); }
			set { textBox.Text = value?.ToString(Format, CultureInfo.InvariantCulture) ?? string.Empty; }
		}

		// The mask as a format string, its separators taken literally.
		private string Format => string.Concat(mask.Select(c => char.IsLetter(c) ? c.ToString() : "\\" + c));

		protected override bool Accepts(string text)
		{
			return text.Length <= mask.Length
				&& text.Select((c, i) => char.IsLetter(mask[i]) ? c >= '0' && c <= '9' : c == mask[i]).All(ok => ok);
		}

		protected override bool IsComplete(string text)
		{
			return text.Length == mask.Length && Accepts(text);
		}

		protected override bool IsValidText(string text)
		{
			DateTime? value = Parse(text);
			return value >= RangeMin && value <= RangeMax;
		}

		private DateTime? Parse(string text)
		{
			return DateTime.TryParseExact(text, Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime value) ? value : (DateTime?)null;
		}

		private string MakeMask()
		{
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			var order = format.ShortDatePattern.Where(c => c == 'd' || c == 'M' || c == 'y').Distinct();
			string date = string.Join(format.DateSeparator, order.Select(c => c == 'y' ? "yyyy" : new string(c, 2)));
			string time = showSeconds ? "HH:mm:ss" : "HH:mm";
			return hasDate && hasTime ? date + " " + time : hasDate ? date : time;
		}
	}

	/// <summary>
	/// Free text without the characters in InvalidChars.
	/// </summary>
	public class AlphanumericBehavior : Behavior
	{
		public AlphanumericBehavior(WinTextBox textBox, int flags) : base(textBox, flags)
		{
		}

		public char[] InvalidChars { get; set; } = new char[0];

		protected override bool Accepts(string text)
		{
			return text.IndexOfAny(InvalidChars ?? new char[0]) < 0;
		}
	}
}
