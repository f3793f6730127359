using System.Drawing;

namespace beltatra.Common.UI
{
    ///<summary>
    /// Данный класс задает градиент между двумя цветами. Задается количество шагов интерпаляции. 
    /// Далее подготовленные цвета могут быть доступны по индексу через свойство this[index].
    ///</summary>
    public class GradientPaintHelper
    {
        Color clrFrom;
        Color clrTo;

        public int Steps { get; private set; }

        public GradientPaintHelper(Color from, Color to, int steps)
        {
            clrFrom = from;
            clrTo = to;
            Steps = steps;
        }

        /// <summary>
        /// Index 0 gives the from colour and Index == Steps gives the to colour; outside that range
        /// Color.Empty is returned.
        /// </summary>
        public Color this[int Index]
        {
            get
            {
                // When Steps is 0, only Index 0 passes the check and the division throws
                // DivideByZeroException.
                if (Index >= 0 && Index <= Steps)
                {
                    // функция линейной интерпаляции
                    var dR = 0 + (clrTo.R - clrFrom.R) * Index / Steps;
                    // Integer division truncates toward zero; for example from 0 to 255 in 4
                    // steps, index 1 gives 63.
                    var dG = 0 + (clrTo.G - clrFrom.G) * Index / Steps;
                    var dB = 0 + (clrTo.B - clrFrom.B) * Index / Steps;

                    return Color.FromArgb(clrFrom.R + dR, clrFrom.G + dG, clrFrom.B + dB);
                }
                return Color.Empty;
            }
        }
    }
}
