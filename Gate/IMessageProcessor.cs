using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;

namespace beltatra.Gate
{
    /// <summary>делегат обновления статуса шлюза</summary>
    public delegate void UpdateStatusEventHandler(IMessageProcessor gate, UpdateStatusReason reason);

    /// <summary>
    /// Интерфейс обработчика сообщений
    /// </summary>
    public interface IMessageProcessor
    {
        /// <summary>Наименование шлюза</summary>
        string GateName { get; }

        /// <summary>Текст ошибки, по которой останавливается шлюз</summary>
        string ErrorText { get; }

        /// <summary>Тип шлюза</summary>
        GateComponentType ComponentType { get; }

        /// <summary>Статус текущего шлюза</summary>
        GateComponentStatus Status { get; }

        /// <summary>
        /// Raised with the gate and the reason whenever its status changes, so a subscriber can
        /// tell gates apart.
        /// </summary>
        event UpdateStatusEventHandler OnUpdateStatus;

        /// <summary>Обновление статуса шлюза</summary>
        void UpdateStatus(UpdateStatusReason reason);

        /// <summary>True - шлюз в состоянии обработки информации</summary>
        bool IsProcessing { get; }

        /// <summary>Проверка возможности запуска шлюза</summary>
        bool IsStartEnabled();

        /// <summary>Инициализация, выполняется после создания экземпляра класса</summary>
        bool init();

        /// <summary>Запуск шлюза. должен закончиться максимально быстро</summary>
        RegistrarStatus start();

        /// <summary>Остановка работы шлюза, вызывается из события OnStop</summary>
        void done();
    }

    /// <summary>
    /// Интерфейс для реализации обработчика исходящих файлов
    /// </summary>
    public interface ISendGateMessageProcessor : IMessageProcessor
    {
        /// <summary>
        /// Повторная регистрация файла для обработки
        /// </summary>
        GateInputRegistrator InputRegistrator { get; }
    }
}
