using beltatra.Cfg;
using beltatra.Common.Tools;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.Properties;
using beltatra.Stg;

namespace beltatra.Gate
{
    /// <summary>
    /// Типы шлюзов кассового центра
    /// </summary>
    public enum GateComponentType
    {
        /// <summary>
        /// The default value for an unset component type.
        /// </summary>
        Unk = 0,

        /// <summary>
        /// Шлюз УФЭБС/СВК-сообщений входящих для доставки в ОФЭБС
        /// </summary>
        Own = 1,

        /// <summary>
        /// Шлюз СВК-сообщения <see cref="SwiftMT"/>, входящие для доставки в СВИФТ
        /// </summary>
        SwiftMt = 2,

        /// <summary>
        /// Шлюз СВК-сообщения <see cref="SwiftMX"/>, входящие для доставки в СВИФТ
        /// </summary>
        SwiftMx = 3,

        /// <summary>
        /// Шлюз приема для контроля
        /// </summary>
        Val = 4,

        /// <summary>
        /// Шлюз отправки
        /// </summary>
        Snd = 5,

        /// <summary>
        /// Шлюз отправки СВК
        /// </summary>
        SndSVK = 6,

        /// <summary>
        /// Шлюз прием файла
        /// </summary>
        RcvFile = 7,

        /// <summary>
        /// Шлюз прием СВК
        /// </summary>
        RcvSVK = 8,

        /// <summary>
        /// Шлюз контроля и квитовки
        /// </summary>
        Chk = 9,

        /// <summary>
        /// Шлюз мониторинга сообщений
        /// </summary>
        Mon = 10,

        /// <summary>
        /// Шлюз технологических сообщений
        /// </summary>
        Info = 11,

        /// <summary>
        /// Шлюз первичных квитанций
        /// </summary>
        Agent = 12,

        /// <summary>
        /// Шлюз сообщений сервисного бюро (SwiftMx ED506)
        /// </summary>
        ServiceOfficeSwiftMxED506 = 13,

        /// <summary>
        /// Шлюз сообщений сервисного бюро (SwiftMx ED514)
        /// </summary>
        ServiceOfficeSwiftMxED514 = 14,

        /// <summary>
        /// Шлюз сообщений сервисного бюро (SwiftMt)
        /// </summary>
        ServiceOfficeSwiftMt = 15,

        /// <summary>
        /// Шлюз сообщений сервисного бюро (Own)
        /// </summary>
        ServiceOfficeOwn = 16,

        /// <summary>
        /// Демонстрационные шлюзы монитора (в этой редакции не создаются)
        /// </summary>
        DemoSrc = 17,
        DemoDst = 18,

        /// <summary>
        /// Other spellings of the same gates used by the gates and the monitor window.
        /// </summary>
        COMPONENT_MONITOR = Mon,
        GateRcvFile = RcvFile,
        Rcv = RcvFile,
        GateRcvSvk = RcvSVK,
        GCT_SVK_RECV = RcvSVK,
        RcvSvk = RcvSVK,
        GateSnd = Snd,
        Send = SndSVK,
        SndSvk = SndSVK,
        Ufebs = Val,
        Valcon = Val,
        Receiver = Own,
        Swift543 = Own,
        MT = SwiftMt,
        Swift599 = SwiftMt,
        Swift514 = SwiftMx,
        GT_SERVICEOFFICE_SWFTMX506 = ServiceOfficeSwiftMxED506,
        GT_SERVICEOFFICE_SWFTMX514 = ServiceOfficeSwiftMxED514
    }
}
