/*
 * Show and AddText write into one shared alert, made on first use through Producer and made again
 * once the last one is disposed; the lock stops two threads from both making one. Create instead
 * returns a new, separate alert on each call. The default producer makes AlertWindow, a non-modal,
 * topmost form with a read-only text box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace obveza.Tools
{
	/// <summary>
	/// Окно сообщений. Producer задает реализацию окна; по умолчанию это простое окно AlertWindow.
	/// Show и AddText пишут в одно общее окно.
	/// </summary>
	public static class Alert
	{
		private static readonly object _lock = new object();
		private static IAlert _shared;

		public static IAlertProducer Producer { get; set; } = new AlertWindowProducer();

		public static IAlert Create()
		{
			return Producer.CreateAlert();
		}

		public static void Show( string caption, string text )
		{
			lock (_lock) {
				Shared().ShowWindow( caption, text );
			}
		}

		public static void AddText( string text )
		{
			lock (_lock) {
				Shared().AddMessageText( text );
			}
		}

		/// <summary>
		/// Changing Producer does not replace a shared alert that is still alive; the new producer
		/// is used only after that alert is disposed.
		/// </summary>
		private static IAlert Shared()
		{
			if (_shared == null || _shared.IsDisposed) {
				_shared = Create();
			}
			return _shared;
		}

		private sealed class AlertWindowProducer : IAlertProducer
		{
			public IAlert CreateAlert()
			{
				return new AlertWindow();
			}
		}
	}

	/// <summary>
	/// Немодальное окно с многострочным текстом сообщений.
	/// </summary>
	internal sealed class AlertWindow : Form, IAlert
	{
		private readonly TextBox _text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

		public AlertWindow()
		{
			ClientSize = new Size( 400, 200 );
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Controls.Add( _text );
		}

		public void AddMessageText( string text )
		{
			_text.AppendText( text + "\r\n" );
		}

		public void ShowWindow( string caption, string messageText )
		{
			Text = caption;
			// ShowWindow replaces the earlier text, while AddMessageText appends to it. Both end
			// with CRLF, so the next appended text starts on a new line.
			_text.Text = messageText + "\r\n";
			Show();
		}

		public void HideWindow()
		{
			Hide();
		}
	}
}
