namespace obveza.Mq
{
    /// <summary>
    /// Base for connectors; subclasses supply createConnection, and makeConnection decides when a
    /// new connection is needed.
    /// </summary>
    public abstract class AMqConnector
    {
        /// <summary>
        /// Создает подключения к MQ-Серверу.
        /// </summary>
        /// <param name="connection_parameters">Параметры подключения.</param>
        /// <return>Возвращает подключение к MQ-Серверу.</return>
        protected abstract IMqConnection createConnection(MqConnectionParameters connection_parameters);
                
        /// <summary>
        /// Создает подключение только в том-случае, если текущее отсутствует
        /// Или же отвалилось.
        /// </summary>
        /// <param name="connection_parameters">Параметры подключения.</param>
        /// <param name="connection">Подключение к MQ-Серверу.</param>
        public void makeConnection(MqConnectionParameters connection_parameters, ref IMqConnection connection)
        {
            // A missing connection is created without any check, and the result is written back
            // through the ref argument.
            if (connection == null)
            {
                connection = createConnection(connection_parameters);
            }
            else
            {
                // A live connection is left untouched. A dropped one is disposed before it is
                // replaced, so the old handle is never leaked when the reference is overwritten.
                if (!connection.Connected)
                {
                    connection.Dispose();
                    connection = createConnection(connection_parameters);
                }
            }
        }
    }
}
