/*
 * Reflection helpers that read non-public instance fields of WinForms components by name and cast
 * them to Control, MenuItem or ContextMenu. The setters return their target so calls can chain. A
 * lookup yields null when the field is absent or of another type, so callers can skip missing
 * parts with ?.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace obveza.Tools
{
	public static class ControlExtentions
	{
		/// <summary>
		/// Type.GetField with NonPublic does not return private fields declared on base classes, so
		/// the type that declares the field must be passed in. A missing field gives null.
		/// </summary>
		public static FieldInfo getField( Type componentType, string componentFieldName )
		{
			return componentType.GetField( componentFieldName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField );
		}

		public static object getFieldValue( this Component component, string componentFieldName )
		{
			// Uses the runtime type, so it finds only fields declared on that exact class. The
			// overload below takes the declaring type explicitly.
			return getField( component.GetType(), componentFieldName )?.GetValue( component );
		}

		public static object getFieldValue( this Component component, Type componentType, string componentFieldName )
		{
			return getField( componentType, componentFieldName )?.GetValue( component );
		}

		public static Control getFieldControl( this Component component, string componentFieldName )
		{
			return component.getFieldValue( componentFieldName ) as Control;
		}

		public static Control getFieldControl( this Component component, Type componentType, string componentFieldName )
		{
			return component.getFieldValue( componentType, componentFieldName ) as Control;
		}

		public static ContextMenu getContextMenu( this Component component, Type componentType, string componentFieldName )
		{
			return component.getFieldValue( componentType, componentFieldName ) as ContextMenu;
		}

		public static MenuItem getFieldMenuItem( this Component component, string componentFieldName )
		{
			return component.getFieldValue( componentFieldName ) as MenuItem;
		}

		public static Control setText( this Control control, string localizedText )
		{
			control.Text = localizedText;
			return control;
		}

		public static MenuItem setText( this MenuItem menuItem, string localizedText )
		{
			menuItem.Text = localizedText;
			return menuItem;
		}

		public static Control setProperty( this Control control, Action<Control> setPropertyAction )
		{
			setPropertyAction( control );
			return control;
		}

		/// <summary>
		/// Writes a private field inside the object held in another private field. The outer field
		/// must exist and hold a value, while an absent inner field is silently skipped.
		/// </summary>
		public static void setFieldOfField( this Component component, string componentFieldName, string fieldOfFieldName, object value )
		{
			var fieldObject = component.getFieldValue( componentFieldName );
			getField( fieldObject.GetType(), fieldOfFieldName )?.SetValue( fieldObject, value );
		}
	}
}
