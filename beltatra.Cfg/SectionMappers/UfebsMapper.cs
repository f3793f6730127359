using System;

using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// This has the same channel layout as SwiftMxMapper, plus full validation and per-message size
    /// limits, all stored in the "Ufebs" section.
    /// </summary>
    public sealed class UfebsMapper 
        : SectionMapperBase,
          ICasInOutChannelParameters,
          ICasInputChannelParameters,
          ICasOutputChannelParameters,
          ICasOutputChannelParametersEx
    {
        private static readonly string _inOption = "In";
        private static readonly string _inAmqpOption = "InAmqp";
        private static readonly string _inEnabledOption = "InEnabled";
        private static readonly string _outOption = "Out";
        private static readonly string _outAmqpOption = "OutAmqp";
        private static readonly string _outEnabledOption = "OutEnabled";
        /// <summary>
        /// This key is lowercase while the others are PascalCase, and it has to match the stored
        /// key exactly as written.
        /// </summary>
        private static readonly string _validationOption = "validate";
        private static readonly string _subfoldersAmountOption = "SubfoldersAmount";
        private static readonly string _subfoldersEnabledOption = "SubfoldersEnabled";

        /// <summary>
        /// Each message size limit is a pair: an Enabled flag and a numeric size, and the size is
        /// meaningful only while its flag reads "1".
        /// </summary>
        private static readonly string _ed504MaxSizeEnabledOption = "Ed504MaxSizeEnabled";
        private static readonly string _ed504MaxSizeOption = "Ed504MaxSize";
        private static readonly string _ed506MaxSizeEnabledOption = "Ed506MaxSizeEnabled";
        private static readonly string _ed506MaxSizeOption = "Ed506MaxSize";
        private static readonly string _ed509MaxSizeEnabledOption = "Ed509MaxSizeEnabled";
        private static readonly string _ed509MaxSizeOption = "Ed509MaxSize";
        private static readonly string _ed513MaxSizeEnabledOption = "Ed513MaxSizeEnabled";
        private static readonly string _ed513MaxSizeOption = "Ed513MaxSize";

        public override string SectionName => "Ufebs";

        /// <summary>
        /// Наличие максимального размера файла транспортного уровня системного сообщения ЕД513
        /// </summary>
        public bool IsEd513MaxSizeEnabled
        {
            // Only "1" counts as enabled, so a missing flag switches the ED513 limit off.
            get => GetTrueForOne(_ed513MaxSizeEnabledOption);
            set => SetBooleanOption(_ed513MaxSizeEnabledOption, value);
        }

        /// <summary>
        /// Максимальный размер файла транспортного уровня системного сообщения ЕД513
        /// </summary>
        public int Ed513MaxSize
        {
            // A missing value reads as 0 and non-numeric text throws a FormatException, so check
            // the Enabled flag before relying on the size.
            get => Convert.ToInt32(GetOption(_ed513MaxSizeOption));
            set => SetOption(_ed513MaxSizeOption, value);
        }

        /// <summary>
        /// Наличие максимального размера файла транспортного уровня системного сообщения ЕД509
        /// </summary>
        public bool IsEd509MaxSizeEnabled
        {
            get => GetTrueForOne(_ed509MaxSizeEnabledOption);
            set => SetBooleanOption(_ed509MaxSizeEnabledOption, value);
        }

        /// <summary>
        /// Максимальный размер файла транспортного уровня системного сообщения ЕД509
        /// </summary>
        public int Ed509MaxSize
        {
            // Like Ed513MaxSize, a missing value reads as 0 and non-numeric text throws.
            get => Convert.ToInt32(GetOption(_ed509MaxSizeOption));
            set => SetOption(_ed509MaxSizeOption, value);
        }

        /// <summary>
        /// Наличие максимального размера файла транспортного уровня системного сообщения ЕД506
        /// </summary>
        public bool IsEd506MaxSizeEnabled
        {
            get => GetTrueForOne(_ed506MaxSizeEnabledOption);
            set => SetBooleanOption(_ed506MaxSizeEnabledOption, value);
        }

        /// <summary>
        /// Максимальный размер файла транспортного уровня системного сообщения ЕД506
        /// </summary>
        public int Ed506MaxSize
        {
            // Like Ed513MaxSize, a missing value reads as 0 and non-numeric text throws.
            get => Convert.ToInt32(GetOption(_ed506MaxSizeOption));
            set => SetOption(_ed506MaxSizeOption, value);
        }

        /// <summary>
        /// Наличие максимального размера файла транспортного уровня системного сообщения ЕД504
        /// </summary>
        public bool IsEd504MaxSizeEnabled
        {
            get => GetTrueForOne(_ed504MaxSizeEnabledOption);
            set => SetBooleanOption(_ed504MaxSizeEnabledOption, value);
        }

        /// <summary>
        /// Максимальный размер файла транспортного уровня системного сообщения ЕД504
        /// </summary>
        public int Ed504MaxSize
        {
            // Like Ed513MaxSize, a missing value reads as 0 and non-numeric text throws.
            get => Convert.ToInt32(GetOption(_ed504MaxSizeOption));
            set => SetOption(_ed504MaxSizeOption, value);
        }

        /// <summary>
        /// Входящие сообщения по HTTP
        /// </summary>
        public string In
        {
            get => GetOption(_inOption);
            set => SetOption(_inOption, value);
        }

        /// <summary>
        /// Входящие сообщения по AMQP_1.0
        /// </summary>
        public string InAmqp
        {
            get => GetOption(_inAmqpOption);
            set => SetOption(_inAmqpOption, value);
        }

        /// <summary>
        /// Наличие входящих файлов по SVK HTTP
        /// </summary>
        public bool InEnabled
        {
            get => GetTrueForOne(_inEnabledOption);
            set => SetBooleanOption(_inEnabledOption, value);
        }

        /// <summary>
        /// Исходящие сообщения по HTTP
        /// </summary>
        public string Out
        {
            get => GetOption(_outOption);
            set => SetOption(_outOption, value);
        }

        /// <summary>
        /// Исходящие сообщения по AMQP_1.0
        /// </summary>
        public string OutAmqp
        {
            get => GetOption(_outAmqpOption);
            set => SetOption(_outAmqpOption, value);
        }

        /// <summary>
        /// Использовать для Исходящего SVK
        /// </summary>
        public bool OutEnabled
        {
            get => GetTrueForOne(_outEnabledOption);
            set => SetBooleanOption(_outEnabledOption, value);
        }

        /// <summary>
        /// Включить полную проверку
        /// </summary> 
        public bool Validate
        {
            // This is stored under the key "validate", and only the value "1" turns full
            // validation on.
            get => GetTrueForOne(_validationOption);
            set => SetBooleanOption(_validationOption, value);
        }

        /// <summary>
        /// Количество поддиректорий
        /// </summary>
        public int SubfoldersAmount
        {
            // An empty value falls back to 2 subfolders, while non-numeric text throws a
            // FormatException.
            get => GetOption(_subfoldersAmountOption, value => string.IsNullOrEmpty(value)
                ? 2
                : Convert.ToInt32(value));
            set => SetOption(_subfoldersAmountOption, value);
        }

        /// <summary>
        /// Использовать вложенные подпапки
        /// </summary>
        public bool SubfoldersEnabled
        {
            get => GetTrueForOne(_subfoldersEnabledOption);
            set => SetBooleanOption(_subfoldersEnabledOption, value);
        }

        public UfebsMapper(BeltatraCfgData configReader)
            : base(configReader)
        { }
    }
}
