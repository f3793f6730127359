/*
 * Picks the culture from the LANG environment variable, which is read once when the class is first
 * used. A value starting with ru gives ru-RU, and any other value, including an unset variable,
 * gives en-US.
 */
using System;
using System.Globalization;

namespace beltatra.Common.Tools
{
	public static class LanguageTools
	{
		/// <summary>
		/// Код языка ОС (пример: ru_RU.UTF-8)
		/// </summary>
		private static readonly string _systemCultureName = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;

		public static void Init()
		{
		}

		public static CultureInfo GetSystemCulture()
		{
			return _systemCultureName.StartsWith("ru") ? new CultureInfo("ru-RU") : new CultureInfo("en-US");
		}
	}
}
