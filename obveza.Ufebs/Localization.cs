namespace obveza.Ufebs
{
  /// <summary>
  /// Класс локализации сборки.
  /// </summary>
  public static class Localization
  {
    /// <summary>
    /// Метод задает текущую культуру сборки (и ее ресурсов).
    /// </summary>
    /// <param name="culture">Имя культуры ("ru", "en", "ru-RU" и т.д.)</param>
    public static void setResourceCulture( string culture )
    {
      // Only exactly "ru" selects Russian. "ru-RU" or any other value, including null, falls
      // through to English.
      if ( culture == "ru" )
      {
        // Setting Resources.Culture overrides the thread's UI culture for every lookup through
        // that class, process-wide, because the field is static.
        Ufebs.Properties.Resources.Culture = new System.Globalization.CultureInfo( "ru-RU" );
      }
      else  // English
      {
        Ufebs.Properties.Resources.Culture = new System.Globalization.CultureInfo( "en" );
      }
      // Document type names cached in BaseDocType are rebuilt so they pick up the newly selected
      // language.
      BaseDocType.RelocalizeDocTypes();
    }
  }
}
