using System;
using System.IO;

namespace obveza.Logs.SysLog.Serialization
{
    /// <summary>
    ///   Provides the methods for <see cref="SyslogMessage"/> serialization into syslog format.
    /// </summary>
    public interface ISyslogMessageSerializer
    {
        /// <summary>
        ///   Serializes <see cref="SyslogMessage"/> into the specified <see cref="Stream"/> instance.
        ///	Адаптирован правилам составления запись в системный лог. Примерная структура записи: 
        ///	Facility.Severity [Argument.Name="Value" ...] Message <Marker />
        /// </summary>
        /// <param name="parMessage"> Message to serialize.</param>
        /// <param name="parStream"> Stream to serialize message to.</param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="parMessage" /> or
        ///   <paramref name="parStream" /> is null.
        /// </exception>
        void Serialize(SyslogMessage parMessage, Stream parStream);
    }
}
