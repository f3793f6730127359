using System.Text;

namespace obveza.Tools.Extensions
{
    /// <summary>
    /// Расширения для базового класса строк.
    /// </summary>
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Добавить в строку массив подстрок с переносом строки.
        /// </summary>
        /// <param name="stringBuilder">Расширяемый экземпляр строки.</param>
        /// <param name="partArray">Массив подстрок.</param>
        public static void AppendLine(this StringBuilder stringBuilder, params string[] partArray)
        {
            // The parts are appended in order with no separator between them, and only one line
            // break follows the last part.
            for (int iter = 0; iter < partArray.Length; iter++)
            {
                stringBuilder.Append(partArray[iter]);
            }

            // An empty params array still appends a line break.
            stringBuilder.AppendLine();
        }
    }
}
