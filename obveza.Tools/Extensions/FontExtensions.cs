/*
 * Tests whether a font draws a Cyrillic letter by rendering it in black on a white square bitmap
 * as wide as the font's point size, then looking for any non-white pixel. Any inked pixel counts
 * as Cyrillic support.
 */
using System.Drawing;
using System.Drawing.Text;

namespace obveza.Tools.Extensions
{
    public static class FontExtensions
    {
        /// <summary>
        /// Определить является ли шрифт кириллическим.
        /// </summary>
        /// <param name="font">Расширяемый объект.</param>
        /// <returns>True, если кириллица.</returns>
        public static bool IsCyrillic(this Font font)
        {
            const string CYRILLIC_SYMBOL = "ш";
            
            var textSize = (int)font.SizeInPoints;

            using (Bitmap bitmap = new Bitmap(textSize, textSize))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // The white background is what the pixel check compares against, and
                    // anti-aliased grey edges also count as ink.
                    graphics.Clear(Color.White);
                    graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

                    graphics.DrawString(
                        CYRILLIC_SYMBOL,
                        font,
                        Brushes.Black,
                        new PointF(0, 0));

                    // Only diagonal pixels are sampled: a 12-point font checks (0,0) through
                    // (11,11), so strokes off the diagonal go unseen.
                    for (int iter = 0; iter < textSize; iter++)
                    {
                        if (bitmap.GetPixel(iter, iter).ToArgb() != Color.White.ToArgb())
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
        }
    }
}
