using System;
using System.IO;

namespace beltatra.Gate.Unloading
{
    /// <summary>
    /// Интерфейс выгрузчиков, возникат в зависимости от настроек приложения
    /// </summary>
    public interface IAdditionalUnloader
    {
        bool IsEnabled { get; }
        bool Init();
        void Close();

        /// <summary>
        /// Three overloads accept the same payload as a writer callback, raw bytes or text.
        /// </summary>
        void Send(string filename, Action<TextWriter> writeAction);

        void Send(string filename, byte[] data);

        void Send(string filename, string text);

        /// <summary>
        /// Returns whether the unloader can be used, and reports its state along the way.
        /// </summary>
        bool CheckAndReport();
    }
}
