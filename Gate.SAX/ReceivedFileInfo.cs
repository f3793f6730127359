using beltatra.Common.Tools;

namespace beltatra.Gate.SAX
{
    /// <summary>
    /// Информация о принятом файле.
    /// </summary>
    public class ReceivedFileInfo : QueueFileInfo
    {
        /// <summary>
        /// Создать информацию о файле.
        /// </summary>
        /// <param name="filename">Имя файла (полный путь или имя в текущем каталоге).</param>
        public ReceivedFileInfo(string filename) => Init(filename);
    }


}
