using System;
using System.Drawing;
using System.Reflection;

namespace obveza.Tools
{
	/// <summary>
	/// Имя приложения, которое пишется в журнал как источник записи.
	/// </summary>
	public static class ApplicationState
	{
		public static string Name { get; set; } = Assembly.GetEntryAssembly()?.GetName().Name ?? string.Empty;
	}

	public static class RuntimeChecker
	{
		public static bool IsRunningOnMono()
		{
			return Type.GetType( "Mono.Runtime" ) != null;
		}
	}

	/// <summary>
	/// Значок главного окна; его задает главное окно, берут остальные окна.
	/// </summary>
	public static class ApplicationIcon
	{
		public static Icon Icon { get; set; }
	}
}
