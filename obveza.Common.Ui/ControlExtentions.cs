/*
 * Lazily walks a control tree depth-first, yielding every descendant of type T at any depth, in
 * the order of each Controls collection.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace obveza.Common.Ui
{
    public static class ControlExtentions
    {
        public static IEnumerable<T> FindAllControlsOfType<T>(this Control parentControl) where T : Control
        {
            foreach (Control control in parentControl.Controls)
            {
                if (control is T subControl)
                {
                    yield return subControl;
                }

                // Children are searched whether or not the parent matched, so a T nested inside
                // another T is also yielded, right after its parent.
                if (control.Controls.Count > 0)
                {
                    foreach (T allControlsOfType in control.FindAllControlsOfType<T>())
                    {
                        yield return allControlsOfType;
                    }
                }
            }
        }
    }
}
