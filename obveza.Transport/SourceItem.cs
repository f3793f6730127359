using System;
using System.IO;
using System.Text;

namespace obveza.Transport
{
    /// <summary>
    /// Класс элемента отправляемых данных
    /// </summary>
    public class SourceItem
    {
        public const string INFO_FORMAT = "INFO";

        /// <summary>
        /// формат данных в поле Data
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Идентификатор сообщения
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Отправляемые данные
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// файл-источник данных, только для сообщений
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// объект - источник данных, только для сообщений
        /// </summary>
        public object Object { get; set; }

        public SourceItem()
        {
        }

        public SourceItem(byte[] id, string format, object item_object)
        {
            // The id bytes become uppercase hex, two characters per byte, so {0x0A, 0xFF} gives
            // "0AFF". A null array throws.
            Id = IdFromBytes(id);
            Format = format;
            Object = item_object;
        }

        public SourceItem(FileInfo fi)
        {
            // File names starting with "z", checked without regard to case, get the ZXMLEPD
            // format; all other names get XMLEPD.
            Format = fi.Name.ToLower().StartsWith("z") ? "ZXMLEPD" : "XMLEPD";
            // For files, the id is the file name itself.
            Id = Filename = fi.Name;
            Object = fi;
        }

        private static string IdFromBytes(byte[] id)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte t in id)
                sb.Append(t.ToString("X2"));
            return sb.ToString();
        }
    }
}
