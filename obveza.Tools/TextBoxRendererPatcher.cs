/*
 * Turns on MeasureTrailingSpaces in the two static StringFormat fields of the internal WinForms
 * TextBoxTextRenderer type via reflection. This changes how trailing spaces are measured for the
 * whole process. A missing type, a missing field or an unexpected field type raises
 * ObvezaException.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using obveza.Tools.Properties;

namespace obveza.Tools
{
    public static class TextBoxRendererPatcher
    {                    
        public static void Patch()
        {
            Type textBoxRendererType =
                typeof (Form).Assembly.GetType("System.Windows.Forms.TextBoxTextRenderer");
            SetMeasureTrailingSpacesFormat(textBoxRendererType, "sf_printing");
            SetMeasureTrailingSpacesFormat(textBoxRendererType, "sf_nonprinting");
        }

        private static void SetMeasureTrailingSpacesFormat(Type textBoxRendererType, String fieldName)
        {
            // If the renderer type is not found, the null propagates to fieldInfo and is reported
            // as a missing field.
            FieldInfo fieldInfo = textBoxRendererType?.GetField(fieldName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            if(fieldInfo == null)
                throw new ObvezaException(string.Format(Resource.ExceptionMessage_FieldNotFound, fieldName));

            if (fieldInfo.GetValue(null) is StringFormat stringFormat)
                stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            else
                throw new ObvezaException(string.Format(Resource.ExceptionMessage_FieldNotDefine, fieldName));
        }
    }
}
