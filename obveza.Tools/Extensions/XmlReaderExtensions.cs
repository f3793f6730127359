using System.IO;
using System.Xml;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Расширения XmlReader для работы с архитектурой приложения.
    /// </summary>
    public static class XmlReaderExtensions
    {
        #region Поля

        /// <summary>
        /// Настройки считывания ридером данных из потока.
        /// </summary>
        private static readonly XmlReaderSettings _xmlReaderSettings = new XmlReaderSettings()
        {
            IgnoreWhitespace = true,
            IgnoreComments = true,
            IgnoreProcessingInstructions = true
        };

        #endregion Поля

        #region Методы

        /// <summary>
        /// Создать XmlReader.
        /// </summary>
        /// <param name="textReader">Исходный текст.</param>
        /// <returns>Экземпляр класса XmlReader.</returns>
        public static XmlReader Create(TextReader textReader)
        {
            // The shared settings skip whitespace, comments and processing instructions, so
            // callers see only meaningful nodes.
            return XmlReader.Create(textReader, _xmlReaderSettings);
        }

        /// <summary>
        /// Создать XmlReader.
        /// </summary>
        /// <param name="stream">Исходный поток данных.</param>
        /// <returns>Экземпляр класса XmlReader.</returns>
        public static XmlReader Create(Stream stream)
        {
            // XmlReaderSettings is reused across calls; XmlReader.Create copies it, so changes
            // made by one reader do not affect later ones.
            return XmlReader.Create(stream, _xmlReaderSettings);
        }

        #endregion Методы
    }
}
