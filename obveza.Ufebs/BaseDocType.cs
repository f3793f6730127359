/*
 * Maps UFEBS XML element names (ED-codes, packet names and envelope names) to DocTypeName entries.
 * Each entry bundles an Enums.DocTypes value, a stored name, an INITIAL/RECEIVE/RESPONSE bit set,
 * a description, a packet bit and a set of exchange-system bits. All state is static and built
 * during type initialization: the keyed table, its read-only public view, a reflection-built map
 * from enum value to member name, and a fallback entry. Lookups run either by element name through
 * TryGetValue and GetElementType, where GetDocTypeNamesKey first turns "Envelope" into
 * "SoapEnvelope", or by enum value through GetTypeName, whose member name is the table key.
 * RelocalizeDocTypes rewrites resource-backed descriptions in place through the backing
 * dictionary, and the public view shows the change at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace obveza.Ufebs
{
    /// <summary>
    /// Базовый класс для содержания типов документов. Используется для правильной записи нужного документа
    /// в конверт нужным образом
    /// </summary>
    public abstract class BaseDocType
    {
        /// <summary>
        /// Exchange-system flags, passed as the last DocTypeName argument. Each one is a separate
        /// bit, so they can be OR-ed together: OBVEZA | SYVELIO = 9 for ED201, and DOFR | EKR = 20 for
        /// ED499. NONE (0) marks entries with no system.
        /// </summary>
        private const int NONE = 0;
        /// <summary>
        /// Carried by the ED1xx–ED3xx, ED6xx–ED8xx, ED999, packet, SigEnvelope, TckRcv and TckAcp
        /// entries. Combined values such as 9 and 20 also occur, so a test for one system must use
        /// a bitwise AND rather than equality.
        /// </summary>
        private const int OBVEZA = 1;
        /// <summary>
        /// Carried by ED408 and the ED42x/ED43x auction entries, and by ED499 together with EKR.
        /// </summary>
        private const int DOFR = 4;
        /// <summary>
        /// Carried by each ED5xx entry and, alongside OBVEZA, by ED201.
        /// </summary>
        private const int SYVELIO = 8;
        /// <summary>
        /// Carried by ED460–ED465 and ED499. SoapEnvelope and TckSnd have NONE in this position
        /// while holding PCKEPD as their packet bit; TckRcv and TckAcp have the reverse, no packet
        /// bit and OBVEZA.
        /// </summary>
        private const int EKR = 16;
        #region obvezaPacketXmlType constants

        /// <summary>
        /// These values form the third DocTypeName argument, a bit set built from these three
        /// values. For example, INITIAL | RECEIVE gives 3, as for ED101, and RECEIVE | RESPONSE
        /// gives 6. Among the table entries, only Unknown and Info carry NONE (0) here.
        /// </summary>
        private const int INITIAL = 1;
        /// <summary>
        /// An entry with this bit alone, such as ED109 or ED205, has no INITIAL bit. An entry with
        /// INITIAL alone, such as ED283 or ED999, has no RECEIVE bit.
        /// </summary>
        private const int RECEIVE = 2;
        /// <summary>
        /// Appears only in the ED201 entry of the table.
        /// </summary>
        private const int RESPONSE = 4;

        #endregion

        #region packetsForOBVEZAXmlType constants

        /// <summary>
        /// These values form the fifth DocTypeName argument. Each table entry carries at most one
        /// of these values or NONE, never a combination. For example, ED101 uses PCKEPD (1), ED202
        /// uses PCKESID (2) and ED113 uses PCKEID (4).
        /// </summary>
        private const int PCKEPD = 1; // Пакет ЭПС
        private const int PCKESID = 2; // Пакет ЭСИС
        private const int PCKEID = 4; // Пакет электронных информационных сообщений
        /// <summary>
        /// Used by ED280, ED283, ED284 and ED285.
        /// </summary>
        private const int PCKCBR = 16; // Пакет для передачи информации по контролю прямым участником элеткронных платёжных документов, переданных Расчётной палатой

        #endregion

        /// <summary>
        /// GetDocumentName and GetDocumentDescription return this fallback when an enum value's
        /// member name has no table entry. It is a separate object from the table's own Unknown
        /// entry. RelocalizeDocTypes writes only to the table, so this description keeps the value
        /// read during type initialization.
        /// </summary>
        protected static readonly DocTypeName UnknownDocTypeName = new DocTypeName(Enums.DocTypes.Unknown, "Unknown", NONE, Properties.Resources.obvezaUFEBSUnknownDocType, NONE, NONE);

        /// <summary>
        /// Список соответствия загаловков xml сообщений УФЭБС и указанием вида загруженных данных
        /// </summary>
        public static readonly ReadOnlyDictionary<string, DocTypeName> DocTypeNames = new ReadOnlyDictionary<string, DocTypeName>(docTypeNames = new Dictionary<string, DocTypeName>()
        {
            { UNKNOWN,       new DocTypeName(Enums.DocTypes.Unknown,          UNKNOWN,    NONE, Properties.Resources.obvezaUFEBSUnknownDocType,     NONE, NONE)},
            { ED101,       new DocTypeName(Enums.DocTypes.ED101,            ED101,      INITIAL | RECEIVE,  "Платёжное поручение",                           PCKEPD,  OBVEZA )},
            { ED103,       new DocTypeName(Enums.DocTypes.ED103,            ED103,      INITIAL | RECEIVE,  "Платёжное требование",                          PCKEPD,  OBVEZA )},
            { ED104,       new DocTypeName(Enums.DocTypes.ED104,            ED104,      INITIAL | RECEIVE,  "Инкассовое поручение",                          PCKEPD,  OBVEZA )},
            { ED105,       new DocTypeName(Enums.DocTypes.ED105,            ED105,      INITIAL | RECEIVE,  "Платёжный ордер",                               PCKEPD,  OBVEZA )},
            { ED107,       new DocTypeName(Enums.DocTypes.ED107,            ED107,      INITIAL | RECEIVE,  "Поручение банка",                               PCKEPD,  OBVEZA )},
            { ED108,       new DocTypeName(Enums.DocTypes.ED108,            ED108,      INITIAL | RECEIVE,  "Платёжное поручение на общую сумму с реестром", PCKEPD,  OBVEZA )},
            { ED109,       new DocTypeName(Enums.DocTypes.ED109,            ED109,      RECEIVE,  "Банковский ордер",                              PCKEPD,  OBVEZA )},
            { ED110,       new DocTypeName(Enums.DocTypes.ED110,            ED110,      RECEIVE,  "ЭПС сокращённого формата",                      PCKEPD,  OBVEZA )},
            { ED111,       new DocTypeName(Enums.DocTypes.ED111,            ED111,      RECEIVE,  "Мемориальный ордер в электронном виде",         PCKEPD,  OBVEZA )},
            { ED113,       new DocTypeName(Enums.DocTypes.ED113,            ED113,      INITIAL | RECEIVE,  "Выставляемое на оплату платёжное требование",   PCKEID, OBVEZA )},
            { ED114,       new DocTypeName(Enums.DocTypes.ED114,            ED114,      INITIAL | RECEIVE,  "Выставляемое на оплату инкассовое поручение",   PCKEID, OBVEZA )},

            { ED201,       new DocTypeName(Enums.DocTypes.ED201,            ED201,      RECEIVE | RESPONSE,  Properties.Resources.obvezaUfebsED201Type,          PCKESID,  OBVEZA | SYVELIO)},
            { ED202,       new DocTypeName(Enums.DocTypes.ED202,            ED202,      INITIAL | RECEIVE,  "Запрос по ЭПС(пакету ЭПС)",                     PCKESID,  OBVEZA )},
            { ED203,       new DocTypeName(Enums.DocTypes.ED203,            ED203,      INITIAL | RECEIVE,  "Запрос по группе ЭПС",                          PCKESID,  OBVEZA )},
            { ED204,       new DocTypeName(Enums.DocTypes.ED204,            ED204,      INITIAL | RECEIVE,  "Запрос об отзыве/аннулировании ЭС (пакета ЭС)", PCKESID,  OBVEZA )},
            { ED205,       new DocTypeName(Enums.DocTypes.ED205,            ED205,      RECEIVE,  "Извещение о состоянии ЭПС(пакета ЭПС)",         PCKESID,  OBVEZA )},
            { ED206,       new DocTypeName(Enums.DocTypes.ED206,            ED206,      RECEIVE,  "Подтверждение дебета/кредита",                  PCKESID,  OBVEZA )},
            { ED207,       new DocTypeName(Enums.DocTypes.ED207,            ED207,      RECEIVE,  "Извещение о группе ЭПС",                        PCKESID,  OBVEZA )},
            { ED208,       new DocTypeName(Enums.DocTypes.ED208,            ED208,      RECEIVE,  "Информация о состоянии ЭС",                     PCKEID, OBVEZA )},
            { ED209,       new DocTypeName(Enums.DocTypes.ED209,            ED209,      RECEIVE,  "Извещение о режиме обмена/работы счёта",        PCKESID,  OBVEZA )},
            { ED210,       new DocTypeName(Enums.DocTypes.ED210,            ED210,      INITIAL | RECEIVE,  "Запрос извещения об операциях по счёту",        PCKESID,  OBVEZA )},
            { ED211,       new DocTypeName(Enums.DocTypes.ED211,            ED211,      RECEIVE,  "Извещение об операциях по счету",               PCKESID,  OBVEZA )},
            { ED213,       new DocTypeName(Enums.DocTypes.ED213,            ED213,      RECEIVE,  "Запрос акцепта",                                PCKEID, OBVEZA )},
            { ED214,       new DocTypeName(Enums.DocTypes.ED214,            ED214,      INITIAL | RECEIVE,  "Извещение об акцепте",                          PCKEID, OBVEZA )},
            { ED215,       new DocTypeName(Enums.DocTypes.ED215,            ED215,      RECEIVE,  "ЭСИС с копией полей ЭПС",                       PCKESID,  OBVEZA )},
            { ED217,       new DocTypeName(Enums.DocTypes.ED217,            ED217,      RECEIVE,  "Извещение о задолженности по внутридневному кредиту", PCKESID, OBVEZA )},
            { ED218,       new DocTypeName(Enums.DocTypes.ED218,            ED218,      INITIAL | RECEIVE,  "Запрос выходной формы",                         PCKESID,  OBVEZA )},
            { ED219,       new DocTypeName(Enums.DocTypes.ED219,            ED219,      RECEIVE,  "Выходная форма",                                PCKESID,  OBVEZA )},
            { ED220,       new DocTypeName(Enums.DocTypes.ED220,            ED220,      INITIAL | RECEIVE,  "Запрос на получение ответного документооборота", PCKESID, OBVEZA )},
            { ED221,       new DocTypeName(Enums.DocTypes.ED221,            ED221,      RECEIVE,  "Отчет об операциях по счёту для выверки документов дня участников", PCKESID, OBVEZA )},
            { ED222,       new DocTypeName(Enums.DocTypes.ED222,            ED222,      RECEIVE,  "Извещение о дебете/кредите для кассовых документов", PCKESID, OBVEZA )},
            { ED230,       new DocTypeName(Enums.DocTypes.ED230,            ED230,      INITIAL | RECEIVE, "Реестр клиринговых позиций",                   NONE, OBVEZA )},
            { ED231,       new DocTypeName(Enums.DocTypes.ED231,            ED231,      RECEIVE,  "Реестр результатов обработки клиринговых позиций", NONE, OBVEZA )},
            { ED240,       new DocTypeName(Enums.DocTypes.ED240,            ED240,      INITIAL | RECEIVE,  "Запрос информации о переданных/полученных ЭС", NONE, OBVEZA )},
            { ED241,       new DocTypeName(Enums.DocTypes.ED241,            ED241,      RECEIVE,  "Информация о переданных/полученных ЭС",         NONE, OBVEZA )},
            { ED242,       new DocTypeName(Enums.DocTypes.ED242,            ED242,      INITIAL | RECEIVE,  "Запрос о повторном получении сообщения",        NONE, OBVEZA )},
            { ED243,       new DocTypeName(Enums.DocTypes.ED243,            ED243,      INITIAL | RECEIVE,  "Запрос о получении информации по ЭПС участника", PCKEID,  OBVEZA )},
            { ED244,       new DocTypeName(Enums.DocTypes.ED244,            ED244,      INITIAL | RECEIVE,  "Ответ на запрос (уведомление) по ЭПС участника", PCKEID,  OBVEZA )},
            { ED245,       new DocTypeName(Enums.DocTypes.ED245,            ED245,      RECEIVE,  "Отчет для выверки информационных ЭСИС",         NONE, OBVEZA )},
            { ED274,       new DocTypeName(Enums.DocTypes.ED274,            ED274,      INITIAL | RECEIVE,  "Уведомление о результатах приёма к исполнению выставляемого на оплату инкассового поручения, платёжного требования", PCKEID,  OBVEZA)},
            { ED275,       new DocTypeName(Enums.DocTypes.ED275,            ED275,      INITIAL | RECEIVE,  "Запрос об отзыве выставленного на оплату платёжного требования/инкассового поручения", PCKEID, OBVEZA)},
            { ED276,       new DocTypeName(Enums.DocTypes.ED276,            ED276,      INITIAL | RECEIVE,  "Уведомление о результатах отзыва выставленного на оплату платёжного требования/инкассового поручения", PCKEID, OBVEZA)},
            { ED277,       new DocTypeName(Enums.DocTypes.ED277,            ED277,      RECEIVE,  "Извещение о привлечении Банком России денежных средств в депозит овернайт", NONE, OBVEZA )},
            { ED278,       new DocTypeName(Enums.DocTypes.ED278,            ED278,      RECEIVE,  "Извещение о предоставлении кредита Банка России", NONE, OBVEZA )},
            { ED279,       new DocTypeName(Enums.DocTypes.ED279,            ED279,      RECEIVE,  "Уведомление об изменении процентных ставок по предоставленным кредитам Банка России", NONE, OBVEZA )},
            { ED280,       new DocTypeName(Enums.DocTypes.ED280,            ED280,      RECEIVE,  "Извещение о получении ЭС",                      PCKCBR,  OBVEZA)},
            { ED283,       new DocTypeName(Enums.DocTypes.ED283,            ED283,      INITIAL,  "Заявка на получение/сдачу (выдачу/прием) наличных денег Банка России", PCKCBR, OBVEZA )},
            { ED284,       new DocTypeName(Enums.DocTypes.ED284,            ED284,      RECEIVE,  "Разрешение на совершение операций с наличными деньгами Банка России", PCKCBR, OBVEZA )},
            { ED285,       new DocTypeName(Enums.DocTypes.ED285,            ED285,      INITIAL,  "Сообщение о проведенной операции с наличными деньгами Банка России", PCKCBR, OBVEZA )},

            { ED291,       new DocTypeName(Enums.DocTypes.ED291,            ED291,      INITIAL,  "Запрос о резервировании денежных средств по банковскому счету", NONE, OBVEZA )},
            { ED294,       new DocTypeName(Enums.DocTypes.ED294,            ED294,      INITIAL,  "Запрос о снятии резервирования денежных средств по банковскому счету", NONE, OBVEZA )},
            { ED295,       new DocTypeName(Enums.DocTypes.ED295,            ED295,      RECEIVE,  "Извещение о состоянии резервирования денежных средств", NONE, OBVEZA )},

            { ED330,       new DocTypeName(Enums.DocTypes.ED330,            ED330,      RECEIVE,  "Информация об изменении графика функционирования платежной системы Банка России", NONE, OBVEZA )},
            { ED999,       new DocTypeName(Enums.DocTypes.ED999,            ED999,      INITIAL,  "Запрос-зонд",                                   NONE, OBVEZA )},
            { ED799,       new DocTypeName(Enums.DocTypes.ED799,            ED799,      INITIAL,  "Запрос-зонд",                                   NONE, OBVEZA )},

            { ED408,       new DocTypeName(Enums.DocTypes.ED408,            ED408,      INITIAL | RECEIVE,  "Информация о результатах приема/обработки ЭС",  NONE, DOFR)},
            /* Сообщения, передаваемые в рамках кредитных аукционов Банка России */
            { ED421,       new DocTypeName(Enums.DocTypes.ED421,            ED421,      INITIAL | RECEIVE,  "Заявка на участие в кредитном аукционе Банка России", NONE, DOFR)},
            { ED422,       new DocTypeName(Enums.DocTypes.ED422,            ED422,      RECEIVE,  "Встречная заявка/заявление Банка России на предоставление кредита Банка России",  NONE, DOFR)},
            { ED425,       new DocTypeName(Enums.DocTypes.ED425,            ED425,      INITIAL,  "Обращение КО о снятии заявки на участие в кредитном аукционе/заявления на получение кредита Банка России по фиксированной процентной ставке", NONE, DOFR)},
            { ED428,       new DocTypeName(Enums.DocTypes.ED428,            ED428,      INITIAL | RECEIVE,  "Уведомление о досрочном погашении обязательств по кредиту Банка России",       NONE, DOFR)},
            { ED429,       new DocTypeName(Enums.DocTypes.ED429,            ED429,      INITIAL | RECEIVE,  "Заявление на перевод ценных бумаг/Заявка на вывод активов/Заявка на возврат активов", NONE, DOFR)},
            /* Сообщения, передаваемые в рамках депозитных аукционов Банка России */
            { ED431,       new DocTypeName(Enums.DocTypes.ED431,            ED431,      INITIAL | RECEIVE,  "Заявка на участие в депозитном аукционе Банка России", NONE, DOFR)},
            { ED432,       new DocTypeName(Enums.DocTypes.ED432,            ED432,      RECEIVE,  "Встречная заявка Банка России на привлечение депозита",  NONE, DOFR)},
            { ED435,       new DocTypeName(Enums.DocTypes.ED435,            ED435,      INITIAL | RECEIVE,  "Обращение о снятии заявки, направленной на депозитный аукцион",       NONE, DOFR)},

            { ED460,       new DocTypeName(Enums.DocTypes.ED460,            ED460,      INITIAL | RECEIVE,  "Электронная опись упаковок",                    NONE, EKR )},
            { ED462,       new DocTypeName(Enums.DocTypes.ED462,            ED462,      INITIAL | RECEIVE,  "Заявка на получение или сдачу денежной наличности", NONE, EKR )},
            { ED463,       new DocTypeName(Enums.DocTypes.ED463,            ED463,      INITIAL | RECEIVE,  "Извещение о результатах промежуточного контроля ЭС (пакета ЭС)", NONE, EKR )},
            { ED464,       new DocTypeName(Enums.DocTypes.ED464,            ED464,      INITIAL | RECEIVE,  "Запрос об отзыве/аннулировании ЭСИС (пакета ЭСИС)", NONE, EKR )},
            { ED465,       new DocTypeName(Enums.DocTypes.ED465,            ED465,      INITIAL | RECEIVE,  "Извещение о состоянии ЭCИС (пакета ЭСИС)",      NONE, EKR )},
            { ED499,       new DocTypeName(Enums.DocTypes.ED499,            ED499,      INITIAL,  "Запрос-зонд",                                   NONE, DOFR | EKR )},
            /* Сообщения, передаваемые с использованием услуги «Обмен информацией между пользователями»  */
            { ED501,       new DocTypeName(Enums.DocTypes.ED501,            ED501,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED501Type,         NONE, SYVELIO)},
            { ED503,       new DocTypeName(Enums.DocTypes.ED503,            ED503,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED503Type,         NONE, SYVELIO)},
            { ED504,       new DocTypeName(Enums.DocTypes.ED504,            ED504,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED504Type,         NONE, SYVELIO)},
            { ED505,       new DocTypeName(Enums.DocTypes.ED505,            ED505,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED505Type,         NONE, SYVELIO)},
            { ED506,       new DocTypeName(Enums.DocTypes.ED506,            ED506,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED506Type,         NONE, SYVELIO)},
            { ED507,       new DocTypeName(Enums.DocTypes.ED507,            ED507,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED507Type,         NONE, SYVELIO)},
            { ED508,       new DocTypeName(Enums.DocTypes.ED508,            ED508,      RECEIVE,  Properties.Resources.beltatraUFEBSED508Type,         NONE, SYVELIO)},
            { ED509,       new DocTypeName(Enums.DocTypes.ED509,            ED509,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED509Type,         NONE, SYVELIO)},
            { ED510,       new DocTypeName(Enums.DocTypes.ED510,            ED510,      RECEIVE,  Properties.Resources.beltatraUFEBSED510Type,         NONE, SYVELIO)},
            { ED511,       new DocTypeName(Enums.DocTypes.ED511,            ED511,      RECEIVE,  Properties.Resources.beltatraUFEBSED511Type,         NONE, SYVELIO)},
            { ED512,       new DocTypeName(Enums.DocTypes.ED512,            ED512,      INITIAL,  Properties.Resources.beltatraUFEBSED512Type,         NONE, SYVELIO)},
            { ED513,       new DocTypeName(Enums.DocTypes.ED513,            ED513,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED513Type,         NONE, SYVELIO)},
            { ED514,       new DocTypeName(Enums.DocTypes.ED514,            ED514,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED514Type,         NONE, SYVELIO)},
            { ED515,       new DocTypeName(Enums.DocTypes.ED515,            ED515,      INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSED515Type,         NONE, SYVELIO)},
            { ED540,       new DocTypeName(Enums.DocTypes.ED540,            ED540,      INITIAL,  Properties.Resources.beltatraUFEBSED540Type,         NONE, SYVELIO)},
            { ED541,       new DocTypeName(Enums.DocTypes.ED541,            ED541,      RECEIVE,  Properties.Resources.beltatraUFEBSED541Type,         NONE, SYVELIO)},
            { ED542,       new DocTypeName(Enums.DocTypes.ED542,            ED542,      INITIAL,  Properties.Resources.beltatraUFEBSED542Type,         NONE, SYVELIO)},
            { ED573,       new DocTypeName(Enums.DocTypes.ED573,            ED573,      INITIAL,  Properties.Resources.beltatraUFEBSED573Type,         NONE, SYVELIO)},
            { ED574,       new DocTypeName(Enums.DocTypes.ED574,            ED574,      RECEIVE,  Properties.Resources.beltatraUFEBSED574Type,         NONE, SYVELIO)},
            { ED598,       new DocTypeName(Enums.DocTypes.ED598,            ED598,      RECEIVE,  Properties.Resources.beltatraUFEBSED598Type,         NONE, SYVELIO)},
            { ED599,       new DocTypeName(Enums.DocTypes.ED599,            ED599,      INITIAL,  Properties.Resources.beltatraUFEBSED599Type,         NONE, SYVELIO)},

            /* Платёжные поручения и запросы по реквизитам для уплаты */
            { ED663,       new DocTypeName(Enums.DocTypes.ED663,            ED663,      INITIAL,  "Запрос в ГИС ГМП необходимой для уплаты информации", NONE, OBVEZA )},
            { ED664,       new DocTypeName(Enums.DocTypes.ED664,            ED664,      INITIAL,  "Необходимая для уплаты информация от ГИС ГМП",  NONE, OBVEZA )},
            /* Сообщения пополнения ликвидности в СБП */
            { ED710,       new DocTypeName(Enums.DocTypes.ED710,            ED710,      INITIAL,  "Запрос информации о состоянии ликвидности в СБП",PCKESID, OBVEZA)},
            { ED711,       new DocTypeName(Enums.DocTypes.ED711,            ED711,      RECEIVE,  "Извещение о состоянии ликвидности в СБП ",      PCKESID, OBVEZA)},
            /* Сообщения функции управления ликвидностью */
            { ED731,       new DocTypeName(Enums.DocTypes.ED731,            ED731,      INITIAL | RECEIVE,  "Запрос об управлении ликвидностью",             PCKESID, OBVEZA)},
            { ED732,       new DocTypeName(Enums.DocTypes.ED732,            ED732,      RECEIVE,  "Подтверждение исполнения запроса об управлении ликвидностью", PCKESID, OBVEZA)},
            { ED742,       new DocTypeName(Enums.DocTypes.ED742,            ED742,      INITIAL | RECEIVE,  "Запрос потранзакционного реестра",              PCKESID, OBVEZA)},
            { ED743,       new DocTypeName(Enums.DocTypes.ED743,            ED743,      RECEIVE,  "Потранзакционный реестр",                       PCKESID, OBVEZA)},
            /* Сообщения  с упрощенным форматом */
            { ED801,       new DocTypeName(Enums.DocTypes.ED801,            ED801,      INITIAL,  "Запрос информации о ликвидности (полной или краткой)", NONE, OBVEZA )},
            { ED802,       new DocTypeName(Enums.DocTypes.ED802,            ED802,      RECEIVE,  "Информация о ликвидности",                      NONE, OBVEZA )},
            { ED804,       new DocTypeName(Enums.DocTypes.ED804,            ED804,      INITIAL,  "Запрос перечня платежных распоряжений, помещенных в очереди", NONE, OBVEZA )},
            { ED805,       new DocTypeName(Enums.DocTypes.ED805,            ED805,      RECEIVE,  "Перечень ЭПС, помещенных в очереди",            NONE, OBVEZA )},
            { ED806,       new DocTypeName(Enums.DocTypes.ED806,            ED806,      INITIAL,  "Запрос изменений в справочнике БИК",            NONE, OBVEZA )},
            { ED807,       new DocTypeName(Enums.DocTypes.ED807,            ED807,      RECEIVE,  "Изменения, внесенные в Справочник БИК (Полный Справочник БИК)", NONE, OBVEZA )},
            { ED808,       new DocTypeName(Enums.DocTypes.ED808,            ED808,      RECEIVE,  "Профиль участника",                       NONE, OBVEZA )},
            { ED810,       new DocTypeName(Enums.DocTypes.ED810,            ED810,      INITIAL,  "Запрос об управлении лимитами",                 NONE, OBVEZA )},
            { ED811,       new DocTypeName(Enums.DocTypes.ED811,            ED811,      RECEIVE,  "Подтверждение исполнения запроса об управлении лимитами", NONE, OBVEZA )},
            { ED813,       new DocTypeName(Enums.DocTypes.ED813,            ED813,      INITIAL,  "Запрос об изменении последовательности расположения распоряжений во внутридневной очереди", NONE, OBVEZA )},
            { ED814,       new DocTypeName(Enums.DocTypes.ED814,            ED814,      RECEIVE,  "Подтверждение обработки запроса об управлении внутридневной очередью", NONE, OBVEZA )},
            { ED816,       new DocTypeName(Enums.DocTypes.ED816,            ED816,      RECEIVE,  "Сообщение о подтверждении первоначального условного распоряжения", NONE, OBVEZA )},
            { ED817,       new DocTypeName(Enums.DocTypes.ED817,            ED817,      RECEIVE,  "Копия ЭПС из очереди распоряжений косвенного участника, ожидающих подтверждения прямым участником", NONE, OBVEZA )},
            { ED818,       new DocTypeName(Enums.DocTypes.ED818,            ED818,      INITIAL,  "Результаты контроля прямым участником ЭПС из очереди распоряжений косвенного участника", NONE, OBVEZA )},
            { ED819,       new DocTypeName(Enums.DocTypes.ED819,            ED819,      RECEIVE,  Properties.Resources.beltatraUFEBSED819Type,           NONE, OBVEZA)},
            /* Encapsulation types */
            { PACKET_EPD,   new DocTypeName(Enums.DocTypes.PacketEPD,         PACKET_EPD,  INITIAL | RECEIVE,  "Пакет ЭПС",                                     NONE, OBVEZA )},
            { PACKET_EID,   new DocTypeName(Enums.DocTypes.PacketEID,         PACKET_EID,  INITIAL | RECEIVE,  "Пакет информационных ЭС для информационного обмена между Участниками", NONE, OBVEZA )},
            { PACKET_CASH,  new DocTypeName(Enums.DocTypes.PacketCash,        PACKET_CASH, INITIAL | RECEIVE,  "Пакет ЭС для операции с наличными деньгами",    NONE, OBVEZA )},
            { PACKET_ESID,  new DocTypeName(Enums.DocTypes.PacketESID,        PACKET_ESID, INITIAL | RECEIVE,  "Пакет ЭСИС",                                    NONE, OBVEZA )},
            { PACKET_IP,    new DocTypeName(Enums.DocTypes.PacketIP,          PACKET_IP,   INITIAL | RECEIVE,  "Пакет ЭС для передачи информации по контролю прямым участником ЭПС косвенного участника", NONE, OBVEZA )},

            { SIG_ENVELOPE, new DocTypeName(Enums.DocTypes.SigEnvelope,       SIG_ENVELOPE, INITIAL | RECEIVE, Properties.Resources.beltatraUFEBSSygEnvType,        NONE, OBVEZA) },
            { SOAP_ENVELOPE,new DocTypeName(Enums.DocTypes.SoapEnvelope,      ENVELOPE,   INITIAL | RECEIVE,  Properties.Resources.beltatraUFEBSSoapEnvType,       PCKEPD, NONE) },
            { TCK_SND,      new DocTypeName(Enums.DocTypes.TckSnd,            ENVELOPE,   RECEIVE,  Properties.Resources.beltatraUFEBSTckSndType,        PCKEPD, NONE)},
            { TCK_RCV,      new DocTypeName(Enums.DocTypes.TckRcv,            ENVELOPE,   RECEIVE,  Properties.Resources.beltatraUFEBSTckRcvType,        NONE, OBVEZA)},
            { TCK_ACP,      new DocTypeName(Enums.DocTypes.TckAcp,            ENVELOPE,   RECEIVE,  Properties.Resources.beltatraUFEBSTckAcpType,        NONE, OBVEZA)},
            /* УФЭБС, спецификация к документу, версия 4.0, приложение 2 */
            { INFO,        new DocTypeName(Enums.DocTypes.Info,              INFO,       NONE, "Информационное сообщение",                   NONE, NONE )}
        });

        /// <summary>
        /// These are the key strings for the table above. Because they are constants, the
        /// initializer can use them even though they are declared later. A key must equal the
        /// Enums.DocTypes member name that GetTypeName returns (DocTypes.ED101 gives "ED101"). A
        /// mismatched key still serves element-name lookups, but lookups by enum value then fall
        /// back to Unknown. Keys are compared ordinally and case-sensitively, so "ed101" finds
        /// nothing. A duplicate key makes the initializer's Add throw, and the type then fails to
        /// initialize.
        /// </summary>
        private const string UNKNOWN = "Unknown";
        /// <summary>
        /// ED109–ED111 are RECEIVE-only, while the other ED1xx keys have INITIAL | RECEIVE. ED113
        /// and ED114 use PCKEID; the rest use PCKEPD.
        /// </summary>
        private const string ED101 = "ED101";
        private const string ED103 = "ED103";
        private const string ED104 = "ED104";
        private const string ED105 = "ED105";
        private const string ED107 = "ED107";
        private const string ED108 = "ED108";
        private const string ED109 = "ED109";
        private const string ED110 = "ED110";
        private const string ED111 = "ED111";
        private const string ED113 = "ED113";
        private const string ED114 = "ED114";

        /// <summary>
        /// ED201 is the only key here whose entry carries the RESPONSE bit and a second system
        /// flag, and its description comes from a resource.
        /// </summary>
        private const string ED201 = "ED201";
        private const string ED202 = "ED202";
        private const string ED203 = "ED203";
        private const string ED204 = "ED204";
        private const string ED205 = "ED205";
        private const string ED206 = "ED206";
        private const string ED207 = "ED207";
        /// <summary>
        /// ED208, ED213 and ED214 use PCKEID as their packet bit. The other keys from ED201 to
        /// ED222 use PCKESID.
        /// </summary>
        private const string ED208 = "ED208";
        private const string ED209 = "ED209";
        private const string ED210 = "ED210";
        private const string ED211 = "ED211";
        private const string ED213 = "ED213";
        private const string ED214 = "ED214";
        private const string ED215 = "ED215";
        private const string ED217 = "ED217";
        private const string ED218 = "ED218";
        private const string ED219 = "ED219";
        private const string ED220 = "ED220";
        private const string ED221 = "ED221";
        private const string ED222 = "ED222";
        /// <summary>
        /// ED230–ED242 and ED245 have no packet bit, while ED243 and ED244 use PCKEID.
        /// </summary>
        private const string ED230 = "ED230";
        private const string ED231 = "ED231";
        private const string ED240 = "ED240";
        private const string ED241 = "ED241";
        private const string ED242 = "ED242";
        private const string ED243 = "ED243";
        private const string ED244 = "ED244";
        private const string ED245 = "ED245";

        /// <summary>
        /// ED274–ED276 all map to INITIAL | RECEIVE entries with PCKEID as their packet bit.
        /// </summary>
        private const string ED274 = "ED274";
        private const string ED275 = "ED275";
        private const string ED276 = "ED276";

        /// <summary>
        /// ED277–ED279 are RECEIVE-only entries with no packet bit. ED280–ED285 carry PCKCBR
        /// instead.
        /// </summary>
        private const string ED277 = "ED277";
        private const string ED278 = "ED278";
        private const string ED279 = "ED279";
        private const string ED280 = "ED280";
        private const string ED283 = "ED283";
        private const string ED284 = "ED284";
        private const string ED285 = "ED285";

        /// <summary>
        /// ED291 and ED294 are INITIAL-only, ED295 is RECEIVE-only, and none of the three has a
        /// packet bit.
        /// </summary>
        private const string ED291 = "ED291";
        private const string ED294 = "ED294";
        private const string ED295 = "ED295";

        private const string ED330 = "ED330";
        /// <summary>
        /// ED999 and ED799, like ED499, are distinct keys that share one description string. All
        /// three are INITIAL-only, but their system bits differ: OBVEZA for these two and DOFR |
        /// EKR for ED499.
        /// </summary>
        private const string ED999 = "ED999";
        private const string ED799 = "ED799";

        /// <summary>
        /// ED408 and the ED42x/ED43x keys below map to DOFR entries, and none of them has a packet
        /// bit.
        /// </summary>
        private const string ED408 = "ED408";

        /// <summary>
        /// Among the auction keys, ED422 and ED432 are RECEIVE-only and ED425 is INITIAL-only. The
        /// others have INITIAL | RECEIVE.
        /// </summary>
        private const string ED421 = "ED421";
        private const string ED422 = "ED422";
        private const string ED425 = "ED425";
        private const string ED428 = "ED428";
        private const string ED429 = "ED429";

        private const string ED431 = "ED431";
        private const string ED432 = "ED432";
        private const string ED435 = "ED435";
        /// <summary>
        /// ED460–ED465 map to EKR entries with INITIAL | RECEIVE and no packet bit.
        /// </summary>
        private const string ED460 = "ED460";
        private const string ED462 = "ED462";
        private const string ED463 = "ED463";
        private const string ED464 = "ED464";
        private const string ED465 = "ED465";
        private const string ED499 = "ED499";

        /// <summary>
        /// Each ED5xx key maps to a SYVELIO entry whose description is read from
        /// Properties.Resources, so each of them also appears in RelocalizeDocTypes.
        /// </summary>
        private const string ED501 = "ED501";
        private const string ED503 = "ED503";
        private const string ED504 = "ED504";
        private const string ED505 = "ED505";
        private const string ED506 = "ED506";
        private const string ED507 = "ED507";
        private const string ED508 = "ED508";
        private const string ED509 = "ED509";
        private const string ED510 = "ED510";
        private const string ED511 = "ED511";
        private const string ED512 = "ED512";
        private const string ED513 = "ED513";
        private const string ED514 = "ED514";
        private const string ED515 = "ED515";
        private const string ED540 = "ED540";
        private const string ED541 = "ED541";
        private const string ED542 = "ED542";
        private const string ED573 = "ED573";
        private const string ED574 = "ED574";
        private const string ED598 = "ED598";
        private const string ED599 = "ED599";

        /// <summary>
        /// ED663 and ED664 map to INITIAL-only OBVEZA entries with no packet bit.
        /// </summary>
        private const string ED663 = "ED663";
        private const string ED664 = "ED664";

        /// <summary>
        /// ED710 and ED711, like ED731–ED743, use PCKESID as their packet bit.
        /// </summary>
        private const string ED710 = "ED710";
        private const string ED711 = "ED711";

        /// <summary>
        /// ED732 and ED743 are RECEIVE-only, while ED731 and ED742 have INITIAL | RECEIVE.
        /// </summary>
        private const string ED731 = "ED731";
        private const string ED732 = "ED732";
        private const string ED742 = "ED742";
        private const string ED743 = "ED743";

        /// <summary>
        /// Each ED8xx entry has exactly one of INITIAL or RECEIVE (for example, ED801 is INITIAL
        /// and ED802 is RECEIVE), and none has a packet bit.
        /// </summary>
        private const string ED801 = "ED801";
        private const string ED802 = "ED802";
        private const string ED804 = "ED804";
        private const string ED805 = "ED805";
        private const string ED806 = "ED806";
        private const string ED807 = "ED807";
        private const string ED808 = "ED808";
        private const string ED810 = "ED810";
        private const string ED811 = "ED811";
        private const string ED813 = "ED813";
        private const string ED814 = "ED814";
        private const string ED816 = "ED816";
        private const string ED817 = "ED817";
        private const string ED818 = "ED818";
        /// <summary>
        /// ED819 is the only ED8xx entry whose description comes from a resource, which is why it
        /// appears in RelocalizeDocTypes.
        /// </summary>
        private const string ED819 = "ED819";
        /// <summary>
        /// In the packet entries, each stored name equals its key, and all five have INITIAL |
        /// RECEIVE, no packet bit and OBVEZA.
        /// </summary>
        private const string PACKET_CASH = "PacketCash";
        private const string PACKET_EPD = "PacketEPD";
        private const string PACKET_EID = "PacketEID";
        private const string PACKET_ESID = "PacketESID";
        private const string PACKET_IP = "PacketIP";
        /// <summary>
        /// SigEnvelope is stored under its own name, unlike SoapEnvelope and the Tck entries, and
        /// its enum value is exposed as the public SigEnvelope constant.
        /// </summary>
        private const string SIG_ENVELOPE = "SigEnvelope";
        /// <summary>
        /// This is the key for the SOAP envelope entry. The XML element itself is named "Envelope",
        /// which GetDocTypeNamesKey rewrites to this key. A lookup by enum value reaches the entry
        /// directly through the member name SoapEnvelope.
        /// </summary>
        private const string SOAP_ENVELOPE = "SoapEnvelope";
        /// <summary>
        /// TckSnd, TckRcv and TckAcp are looked up by their own element names. Each of these
        /// entries stores ENVELOPE as its name, however, so GetDocumentName returns "Envelope" for
        /// all three.
        /// </summary>
        private const string TCK_SND = "TckSnd";
        private const string TCK_RCV = "TckRcv";
        private const string TCK_ACP = "TckAcp";
        /// <summary>
        /// Info and Unknown are the only entries whose third, fifth and sixth arguments are all
        /// NONE.
        /// </summary>
        private const string INFO = "Info";
        /// <summary>
        /// This is not a table key. It serves as the element name that GetDocTypeNamesKey maps, and
        /// as the stored name of the SoapEnvelope, TckSnd, TckRcv and TckAcp entries.
        /// </summary>
        private const string ENVELOPE = "Envelope";
        /// <summary>
        /// The table behind DocTypeNames, so that a relocalized entry can be stored back.
        /// </summary>
        private static readonly Dictionary<string, DocTypeName> docTypeNames;

        /// <summary>
        /// Exposes the SigEnvelope enum value as a constant of this class. Its member name
        /// "SigEnvelope" is also that entry's table key and stored name.
        /// </summary>
        public const Enums.DocTypes SigEnvelope = Enums.DocTypes.SigEnvelope;

        /// <summary>
        /// The first name each value is declared under. Enum.GetName returns any one of the names
        /// that share a value, and DocTypes has other spellings for many of them.
        /// </summary>
        private static readonly Dictionary<Enums.DocTypes, string> typeNames = typeof(Enums.DocTypes)
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .GroupBy(f => (Enums.DocTypes)f.GetValue(null))
            .ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>
        /// Canonical member name of a document type (the table key and the element name), or null
        /// for a value DocTypes does not define.
        /// </summary>
        public static string GetTypeName(Enums.DocTypes docType)
        {
            // This is a plain dictionary read. No reflection runs per call, because typeNames was
            // filled once during type initialization.
            string name;
            // For example, DocTypes.PacketEPD yields "PacketEPD", matching the PACKET_EPD key. A
            // value cast from a number that DocTypes does not define yields null, and the callers
            // in this class pass the result straight to DocTypeNames.TryGetValue.
            return typeNames.TryGetValue(docType, out name) ? name : null;
        }

        #region Relocalization methods

        /// <summary>
        /// Change description in text of UFEBS document by it's type
        /// </summary>
        /// <param name="docType"></param>
        /// <param name="newDescription"></param>
        private static void RelocalizeDocType(Enums.DocTypes docType, string newDescription)
        {
            // GetTypeName gives the member name, e.g. DocTypes.ED501 becomes "ED501", which is
            // also its table key. For a numeric value not defined in DocTypes it returns null, and
            // the dictionary lookup then throws ArgumentNullException.
            string type = GetTypeName(docType);

            // Holds the found entry. On a miss, TryGetValue sets it to its default and it is not
            // used.
            DocTypeName docTypeName;

            // A type with no table entry is skipped without error. ReadOnlyDictionary blocks
            // callers from replacing entries, so the changed copy of the struct is stored back
            // through the table behind it; the keys and the set of entries stay fixed.
            if (DocTypeNames.TryGetValue(type, out docTypeName))
            {
                // Only Description is replaced. The docType, the stored name and the flag values
                // stay the same, so GetElementType and GetDocumentName return the same results
                // after relocalization.
                docTypeName.Description = newDescription;
                // DocTypeNames wraps this same dictionary rather than copying it, so the next
                // GetDocumentDescription call returns the new text.
                docTypeNames[type] = docTypeName;
            }
        }

        /// <summary>
        /// Change descriptions of UFEBS docuemnts text in DocTypeNames
        /// </summary>
        public static void RelocalizeDocTypes()
        {
            // Each call here matches one table entry whose initializer description is read from
            // Properties.Resources, using the same resource property; entries with literal
            // descriptions are left alone. A new resource-backed entry needs a matching call, or
            // its description stays as read at initialization. This Unknown call updates the
            // table's Unknown entry but not the separate UnknownDocTypeName fallback.
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.Unknown, obveza.Ufebs.Properties.Resources.obvezaUFEBSUnknownDocType);
            // ED201 is the only resource-backed entry outside the Unknown, ED5xx, ED819 and
            // envelope groups.
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED201, obveza.Ufebs.Properties.Resources.obvezaUfebsED201Type);

            // The ED5xx calls follow the table's key order. The order of calls has no effect,
            // since each call writes a different key, and repeating the whole method only rewrites
            // the same entries.
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED501, obveza.Ufebs.Properties.Resources.beltatraUFEBSED501Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED503, obveza.Ufebs.Properties.Resources.beltatraUFEBSED503Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED504, obveza.Ufebs.Properties.Resources.beltatraUFEBSED504Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED505, obveza.Ufebs.Properties.Resources.beltatraUFEBSED505Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED506, obveza.Ufebs.Properties.Resources.beltatraUFEBSED506Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED507, obveza.Ufebs.Properties.Resources.beltatraUFEBSED507Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED508, obveza.Ufebs.Properties.Resources.beltatraUFEBSED508Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED509, obveza.Ufebs.Properties.Resources.beltatraUFEBSED509Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED510, obveza.Ufebs.Properties.Resources.beltatraUFEBSED510Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED511, obveza.Ufebs.Properties.Resources.beltatraUFEBSED511Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED512, obveza.Ufebs.Properties.Resources.beltatraUFEBSED512Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED513, obveza.Ufebs.Properties.Resources.beltatraUFEBSED513Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED514, obveza.Ufebs.Properties.Resources.beltatraUFEBSED514Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED515, obveza.Ufebs.Properties.Resources.beltatraUFEBSED515Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED540, obveza.Ufebs.Properties.Resources.beltatraUFEBSED540Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED541, obveza.Ufebs.Properties.Resources.beltatraUFEBSED541Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED542, obveza.Ufebs.Properties.Resources.beltatraUFEBSED542Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED573, obveza.Ufebs.Properties.Resources.beltatraUFEBSED573Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED574, obveza.Ufebs.Properties.Resources.beltatraUFEBSED574Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED598, obveza.Ufebs.Properties.Resources.beltatraUFEBSED598Type);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED599, obveza.Ufebs.Properties.Resources.beltatraUFEBSED599Type);
            // ED819 is the only ED8xx entry handled here.
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.ED819, obveza.Ufebs.Properties.Resources.beltatraUFEBSED819Type);

            // SigEnvelope resolves to the key "SigEnvelope" through its member name.
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.SigEnvelope, obveza.Ufebs.Properties.Resources.beltatraUFEBSSygEnvType);
            // SoapEnvelope is reached through its member name "SoapEnvelope", which is the table
            // key, even though the entry's stored name is "Envelope".
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.SoapEnvelope, obveza.Ufebs.Properties.Resources.beltatraUFEBSSoapEnvType);
            // The TckSnd, TckRcv and TckAcp keys equal their member names, so these three calls
            // find their entries even though all three store "Envelope" as their name.
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.TckSnd, obveza.Ufebs.Properties.Resources.beltatraUFEBSTckSndType);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.TckRcv, obveza.Ufebs.Properties.Resources.beltatraUFEBSTckRcvType);
            RelocalizeDocType(obveza.Ufebs.Enums.DocTypes.TckAcp, obveza.Ufebs.Properties.Resources.beltatraUFEBSTckAcpType);
        }

        #endregion Relocalization methods

        #region Documents names
        /// <summary>
        /// Получает название XML-документа УФЭБС используя перечисление Enums.DocTypes
        /// </summary>
        /// <param name="docType">Перечисление Enums.DocTypes</param>
        /// <returns>Название документа</returns>
        public static string GetDocumentName(Enums.DocTypes docType)
        {
            // Maps the enum value to its member name, which serves as the table key. An undefined
            // value gives null, and the TryGetValue call below then throws ArgumentNullException
            // instead of falling back.
            string type = GetTypeName(docType);

            // Holds the found entry; on a miss it is left at its default and not read.
            DocTypeName docTypeName;

            // Returns the stored name, not the key. DocTypes.ED101 gives "ED101", but
            // SoapEnvelope, TckSnd, TckRcv and TckAcp all give "Envelope". A defined value with no
            // table entry gives "Unknown" from the fallback.
            return DocTypeNames.TryGetValue(type, out docTypeName) ? docTypeName.name : UnknownDocTypeName.name;
        }

        /// <summary>
        /// Получает описание XML-документа УФЭБС используя перечисление Enums.DocTypes
        /// </summary>
        /// <param name="docType">Перечисление Enums.DocTypes</param>
        /// <returns>Описание документа</returns>
        public static string GetDocumentDescription(Enums.DocTypes docType)
        {
            // Uses the same key derivation as GetDocumentName, with the same exception for an
            // undefined enum value.
            string type = GetTypeName(docType);

            // Holds the found entry; on a miss it is left at its default and not read.
            DocTypeName docTypeName;

            // On a hit, this is the table's description, which RelocalizeDocTypes may have
            // replaced. On a miss, it is the fallback's description, which relocalization does not
            // touch. DocTypes.Unknown has its own table entry, so it takes the first branch.
            return DocTypeNames.TryGetValue(type, out docTypeName) ? docTypeName.Description : UnknownDocTypeName.Description;

        }
        #endregion Documents names

        /// <summary>
        /// Получает вид документа используя его граметику
        /// </summary>
        /// <param name="elementName">Название элемента  XML-документа из заголовка или подписи</param>
        /// <returns></returns>
        public static Enums.DocTypes GetElementType(string elementName)
        {
            // Holds the matched entry; only its docType is read.
            DocTypeName docTypeName;

            // Converts an element name to an enum value. For example, "ED101" gives
            // DocTypes.ED101, "Envelope" gives SoapEnvelope through the key rewrite, and "TckAcp"
            // gives TckAcp. Any name not in the table, including one in a different letter case
            // such as "ed101", gives Unknown. A null name throws inside GetDocTypeNamesKey.
            return TryGetValue(elementName, out docTypeName) ? docTypeName.docType : Enums.DocTypes.Unknown;
        }

        /// <summary>
        /// Получает вид документа используя его граметику
        /// </summary>
        /// <param name="elementName">Название элемента  XML-документа из заголовка или подписи</param>
        /// <returns>True - вид документа определен, False - вид документа не опеределен</returns>
        public static bool TryGetValue(string elementName, out DocTypeName docTypeName)
        {
            // Rewrites "Envelope" to "SoapEnvelope" before the lookup; every other name is used
            // unchanged as the key.
            string docTypeNameKey = GetDocTypeNamesKey(elementName);

            // Returns true for any table key, including "Unknown" and "Info". On false, the out
            // value is default(DocTypeName), so callers must check the result before reading the
            // entry.
            return DocTypeNames.TryGetValue(docTypeNameKey, out docTypeName);
        }

        /// <summary>
        /// Get key fro DocTypeNames by elemtn name
        /// </summary>
        /// <param name="elementName">Snippet of document xml, which can contain info about its type</param>
        /// <returns>Key of DocTypeNames</returns>
        private static string GetDocTypeNamesKey(string elementName)
        {
            // string.Equals(string) compares ordinally and case-sensitively, so only the exact
            // text "Envelope" is rewritten. "SoapEnvelope" passes through unchanged and reaches
            // the same entry. A null elementName throws NullReferenceException, because Equals is
            // called on it.
            return elementName.Equals(ENVELOPE) ? SOAP_ENVELOPE : elementName;
        }
    }
}
