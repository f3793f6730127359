namespace syvelio.Ufebs {
    /// <summary>
    /// Values are implicit and count from zero in declaration order, so inserting or reordering a
    /// member changes the number of every later one. Unknown is 0 and is therefore the value of an
    /// unassigned DocState field.
    /// </summary>
    public enum DocState
    {
        /// <summary>
        /// Статус не определен
        /// </summary>
        Unknown,

        /// <summary>
        /// Документ с ошибками обработки
        /// </summary>
        InputError,

        /// <summary>
        /// Документ готов к обработке
        /// </summary>
        ProcessReady,

        /// <summary>
        /// Обработка документа пройдена успешно
        /// </summary>
        ProcessPassed,
        
        /// <summary>
        /// Документ выгружен на передачу
        /// </summary>
        Transmitted,

        /// <summary>
        /// Ошибка передачи документа
        /// </summary>
        SendError,

        /// <summary>
        /// Документ передан успешно
        /// </summary>
        Passed,

        /// <summary>
        /// Документ отправлен
        /// </summary>
        Sended,

        /// <summary>
        /// Ошибка доставки документа
        /// </summary>
        DeliverError,

        /// <summary>
        /// Документ доставлен
        /// </summary>
        Delivered,

        /// <summary>
        /// Ошибка приема документа получателем
        /// </summary>
        AcceptError,

        /// <summary>
        /// Документ принят получателем
        /// </summary>
        Accepted,

        /// <summary>
        /// Получен ответ
        /// </summary>
        Answer,

        /// <summary>
        /// Документ в процессе получения
        /// </summary>
        ReceiveProcess,

        /// <summary>
        /// Документ получен
        /// </summary>
        Received,

        /// <summary>
        /// Implicitly 15, directly after Received (14). Keep new members out of this run unless
        /// every later number may shift.
        /// </summary>
        RcvProcCtrl,

        RcvCtrlOk,

        ProcChkOper,

        /// <summary>
        /// Получен положительный результат функциональной обработки
        /// </summary>
        ProcOk,

        /// <summary>
        /// Implicitly 19. Negative follows as 20 and Positive as 21.
        /// </summary>
        Reply,

        /// <summary>
        /// Получен отрицательный результат контроля
        /// </summary>
        Negative,

        /// <summary>
        /// Получен положительный результат контроля
        /// </summary>
        Positive,

        Invalid,

        /// <summary>
        /// Implicitly 23, between Invalid (22) and Indeterminate (24).
        /// </summary>
        Kill,

        /// <summary>
        /// Результат неопределен
        /// </summary>
        Indeterminate,

        /// <summary>
        /// Implicitly 25. MonStart and MonFinish take 26 and 27, the highest values.
        /// </summary>
        Disabled,
        
        /// <summary>
        /// Документ отправлен в подсистему мониторинга
        /// </summary>
        MonStart,

        /// <summary>
        /// Обработка в подсистеме мониторинга завершена
        /// </summary>
        MonFinish,

        /// <summary>
        /// States other parts must tell apart from those above. They follow MonFinish, so no
        /// earlier number shifts.
        /// </summary>
        Signed,
        SignError,
        ControlError,
        Controlled,
        Packed,
        Returned,
        Blocked,
        ConflictEd,
        RBK_BANK,
        INP_PROC_STARTED,
        ACC_PROC_ERROR,
        ACC_PROC_ERROR_REPEAT,

        /// <summary>
        /// Other spellings of the states above; the first name of each value is the canonical one.
        /// </summary>
        INP_ERR = InputError,
        Error = Invalid,
        ErrorAccess = InputError,
        Created = ProcessReady,
        Proceed = ProcessReady,
        Registered = ProcessReady,
        AsRegistered = ProcessReady,
        Saved = ProcessReady,
        psWaiting = ProcessReady,
        Processed = ProcOk,
        psProcessed = ProcessPassed,
        Formed = ProcessPassed,
        Performed = ProcOk,
        Sending = Transmitted,
        DocExportingWaitCw = Transmitted,
        ProcessingError = SendError,
        SendOk = Passed,
        Sent = Transmitted,
        EdSent = Sended,
        Refused = AcceptError,
        PAY_ACCEPTED = Accepted,
        Entered = ReceiveProcess,
        Decoded = RcvCtrlOk,
        INP_ED = Received,
        Completed = Received,
        SecondAttributeControl = ProcChkOper,
        Executed = ProcOk,
        Rejected = Negative,
        FormatError = Invalid,
        InvalidFormat = Invalid,
        Cancelled = Kill,
        UNDEFINED = Indeterminate,
        psStatus = Indeterminate,
        Certified = Signed,
        Sign = Signed,
        ER_SIGN = SignError,
        BlockedDocCode = Blocked
    } 
}
