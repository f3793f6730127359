/*
 * Base for ED501 filename parsers: a subclass checks a name, splits it into ReceiverId and EDNo,
 * and later builds an ED501 from them. Checks append resource messages to a shared list instead of
 * throwing, so callers read ErrorMessages after ParseFilename and CreateEd501. ParseFilename must
 * run first because CreateEd501 reads the properties it set.
 */
using obveza.Ufebs;

namespace beltatra.Gate.SAX
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using syvelio.Ufebs;
    using beltatra.Gate.SAX.Properties;

    // ReSharper disable InconsistentNaming : namespaces "NG_NOTICE.FILNOT"
    internal abstract class AEd501FilenameParser
    // ReSharper restore InconsistentNaming
    {
        public  const int EDNO_LENGTH = 9;
        public  const int SWIFTBIC_LENGTH = 11;
        public  const int UIC_LENGTH = 10;

        protected const string FILE_EXTENSION = ".ED501";

        public List<string> _errorMessages = new List<string>();

        public virtual bool IsIdUis { get { return true; } } 
        public string SenderId { get; protected set; }
        public string WorkplaceNumber { get; protected set; }
        public string ReceiverId { get; protected set; }
        public string EDNo { get; protected set; }
        protected long EDNoValue { get; set; }

        /// <summary>
        /// Wraps the live list rather than a copy, so messages added later still show through a
        /// view returned earlier.
        /// </summary>
        public ReadOnlyCollection<string> ErrorMessages { get { return _errorMessages.AsReadOnly(); } }

        protected bool checkFilenameExtension(string filename)
        {
            // The comparison is ordinal and case-sensitive, so a name ending in ".ed501" fails the
            // check.
            if (Path.GetExtension(filename) == FILE_EXTENSION)
            {
                return true;
            }

            _errorMessages.Add(Resource.gateServiceOfficeOwnFilenameExtension);
            return false;
        }
        protected abstract bool checkFilenameLength(string filenameWithoutExtension);

        internal abstract bool ParseFilename(string filename, string filenameWithoutExtension);
        internal abstract ED501 CreateEd501();
    }
}
