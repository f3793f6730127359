using System;
using System.Threading.Tasks;

namespace obveza.Transport
{
    /// <summary>
    /// Базовый класс источника сообщений
    /// </summary>
    public abstract class ASource : IMessageSource
    {
        /// <summary>
        /// Закрывает источник сообщений
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Set once in the constructor; derived classes may override the getter.
        /// </summary>
        public virtual string UriSource { get; }

        protected ASource(string uri)
        {
            UriSource = uri;
        }

        /// <summary>
        /// Асинхронный вариант Close()
        /// </summary>        
        public virtual Task CloseAsync()
        {
            // Derived classes that support asynchronous closing must override this; the base
            // always throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Выполняет проверку доступности ресурса, ассоциированного с источником сообщений
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckSource()
        {
            // The base always throws, so callers must only use it on sources that override it.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Асинхронный вариант CheckSource()
        /// </summary>
        /// <returns></returns>
        public virtual Task CheckSourceUnsafeAsync()
        {
            // Same rule as CheckSource: the base implementation always throws.
            throw new NotImplementedException();
        }
    }
}
