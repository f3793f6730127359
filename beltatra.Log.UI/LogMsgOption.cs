using System;
using System.Drawing;
using System.Globalization;

namespace beltatra.Log.UI
{
    /// <summary>
    /// How the log window shows the records of one level: whether they are shown at all, and their
    /// colour and font. Kept in the user options as the string that ToString gives and FromString reads.
    /// </summary>
    public class LogMsgOption
    {
        private static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);

        public bool Enabled { get; set; } = true;

        public Color Color { get; set; } = SystemColors.WindowText;

        public Font Font { get; set; } = DefaultFont;

        /// <summary>
        /// Enabled flag, ARGB colour, font family, size in points and style, separated by '|'.
        /// </summary>
        public override string ToString()
        {
            return string.Join("|", Enabled ? "1" : "0", Color.ToArgb().ToString(CultureInfo.InvariantCulture),
                Font.FontFamily.Name, Font.SizeInPoints.ToString(CultureInfo.InvariantCulture), Font.Style.ToString());
        }

        /// <summary>
        /// An empty, missing or unreadable value gives the default option: shown, in the window text
        /// colour and the grid's font.
        /// </summary>
        public static LogMsgOption FromString(string value)
        {
            var option = new LogMsgOption();
            string[] parts = value?.Split('|');
            if (parts == null || parts.Length != 5)
                return option;
            try
            {
                var color = Color.FromArgb(int.Parse(parts[1], CultureInfo.InvariantCulture));
                var style = (FontStyle)Enum.Parse(typeof(FontStyle), parts[4]);
                var font = new Font(parts[2], float.Parse(parts[3], CultureInfo.InvariantCulture), style, GraphicsUnit.Point, 204);
                option.Enabled = parts[0] != "0";
                option.Color = color;
                option.Font = font;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
            {
            }
            return option;
        }
    }
}
