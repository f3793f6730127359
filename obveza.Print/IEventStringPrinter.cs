using System.Drawing;

namespace obveza.Print
{
    /// <summary>
    /// Draws one line of a prepared page, on the printer's page or on the preview's.
    /// </summary>
    interface IEventStringPrinter
    {
        void printForEvent(Graphics graphics, int x, float y, string text);
    }
}
