using System.Drawing;
using obveza.Logs;

namespace beltatra.Log.UI
{
    /// <summary>
    /// One row of the log window: the level icon and the texts of the time, action and text columns,
    /// with the record they come from.
    /// </summary>
    public class LogRow
    {
        public Image Image { get; set; }

        public string Time { get; set; }

        public string Action { get; set; }

        public string Text { get; set; }

        public LogRecord LogRecord { get; set; }
    }
}
