// Stand-in for the third-party AMS.TextBox masked text box controls, which no registry serves.
// Own code written from the suite's callers, with only the members they use: each box is a
// TextBox run by one of the behaviors in Behaviors.cs.
using System;
using System.Drawing;
using System.Windows.Forms;
using WinTextBox = System.Windows.Forms.TextBox;

namespace AMS.TextBox
{
	/// <summary>
	/// A TextBox whose keys and validity follow its behavior's flags.
	/// </summary>
	public abstract class BehaviorTextBox : WinTextBox
	{
		protected readonly Behavior behavior;

		protected BehaviorTextBox(Func<WinTextBox, Behavior> createBehavior)
		{
			behavior = createBehavior(this);
		}

		public int Flags
		{
			get { return behavior.Flags; }
			set { behavior.Flags = value; }
		}

		public void ModifyFlags(int flags, bool addOrRemove)
		{
			behavior.ModifyFlags(flags, addOrRemove);
		}

		public bool Validate()
		{
			return behavior.Validate();
		}
	}

	public class NumericTextBox : BehaviorTextBox
	{
		public NumericTextBox() : base(textBox => new NumericBehavior(textBox, 0))
		{
		}

		private NumericBehavior Numeric => (NumericBehavior)behavior;

		public bool AllowNegative { get { return Numeric.AllowNegative; } set { Numeric.AllowNegative = value; } }

		public int DigitsInGroup { get { return Numeric.DigitsInGroup; } set { Numeric.DigitsInGroup = value; } }

		public int MaxDecimalPlaces { get { return Numeric.MaxDecimalPlaces; } set { Numeric.MaxDecimalPlaces = value; } }

		public int MaxWholeDigits { get { return Numeric.MaxWholeDigits; } set { Numeric.MaxWholeDigits = value; } }

		public string Prefix { get { return Numeric.Prefix; } set { Numeric.Prefix = value; } }

		public decimal RangeMin { get { return Numeric.RangeMin; } set { Numeric.RangeMin = value; } }

		public decimal RangeMax { get { return Numeric.RangeMax; } set { Numeric.RangeMax = value; } }
	}

	/// <summary>
	/// A NumericTextBox without decimal places.
	/// </summary>
	public class IntegerTextBox : NumericTextBox
	{
		public IntegerTextBox()
		{
			MaxDecimalPlaces = 0;
		}
	}

	public class DateTimeTextBox : BehaviorTextBox
	{
		public DateTimeTextBox() : this(true, true)
		{
		}

		protected DateTimeTextBox(bool hasDate, bool hasTime) : base(textBox => new DateTimeBehavior(textBox, 0, hasDate, hasTime))
		{
		}

		private DateTimeBehavior Moment => (DateTimeBehavior)behavior;

		public DateTime RangeMin { get { return Moment.RangeMin; } set { Moment.RangeMin = value; } }

		public DateTime RangeMax { get { return Moment.RangeMax; } set { Moment.RangeMax = value; } }

		public bool ShowSeconds { get { return Moment.ShowSeconds; } set { Moment.ShowSeconds = value; } }

		public DateTime? Value { get { return Moment.Value; } set { Moment.Value = value; } }
	}

	public class DateTextBox : DateTimeTextBox
	{
		public DateTextBox() : base(true, false)
		{
		}
	}

	public class TimeTextBox : DateTimeTextBox
	{
		public TimeTextBox() : base(false, true)
		{
		}
	}

	public class AlphanumericTextBox : BehaviorTextBox
	{
		public AlphanumericTextBox() : base(textBox => new AlphanumericBehavior(textBox, 0))
		{
		}

		public char[] InvalidChars
		{
			get { return ((AlphanumericBehavior)behavior).InvalidChars; }
			set { ((AlphanumericBehavior)behavior).InvalidChars = value; }
		}
	}

	/// <summary>
	/// A tool strip text box that takes the strip's width left over by the other items, shared
	/// equally among such boxes.
	/// </summary>
	public class ToolStripSpringTextBox : ToolStripTextBox
	{
		public override Size GetPreferredSize(Size constrainingSize)
		{
			Size size = base.GetPreferredSize(constrainingSize);
			if (IsOnOverflow || !(Owner is ToolStrip strip) || strip.Orientation != Orientation.Horizontal)
			{
				return size;
			}
			int free = strip.DisplayRectangle.Width;
			if (strip.OverflowButton.Visible)
			{
				free -= strip.OverflowButton.Width + strip.OverflowButton.Margin.Horizontal;
			}
			int springs = 0;
			foreach (ToolStripItem item in strip.Items)
			{
				if (!item.Available)
				{
					continue;
				}
				if (item is ToolStripSpringTextBox)
				{
					springs++;
				}
				else
				{
					free -= item.GetPreferredSize(Size.Empty).Width + item.Margin.Horizontal;
				}
			}
			size.Width = Math.Max(size.Width, free / Math.Max(springs, 1) - Margin.Horizontal);
			return size;
		}
	}
}
