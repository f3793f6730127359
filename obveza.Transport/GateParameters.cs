namespace obveza.Transport
{
    /// <summary>
    /// Клас параметров шлюза
    /// </summary>
    public class GateParameters
    {
        /// <summary>
        /// Параметры подключения к шлюзу
        /// </summary>
        public SvkConfig SvkParameters { get; protected set; }

        /// <summary>
        /// Параметры оповещения об ошибках
        /// </summary>
        public NotificationConfig NotificationParameters { get; protected set; }

        /// <summary>
        /// Наименование шлюза
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Конструктор класса параметров шлюза
        /// </summary>
        public GateParameters(string name)
        {
            // This constructor creates empty connection and notification settings, so neither
            // property is null after construction.
            Name = name;
            SvkParameters = new SvkConfig();
            NotificationParameters = new NotificationConfig();
        }

        /// <summary>
        /// Конструктор класса параметров шлюза с предопределением параметров
        /// </summary>
        public GateParameters(SvkConfig svkConfig, NotificationConfig notificationConfig, string name)
        {
            // This constructor stores the passed objects as given, with no null check, so the
            // properties may be null.
            Name = name;
            SvkParameters = svkConfig;
            NotificationParameters = notificationConfig;
        }
    }
}
