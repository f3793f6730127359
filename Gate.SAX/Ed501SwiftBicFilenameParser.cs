/*
 * Parses ED501 file names made of 's', an 11-character ReceiverId, '#' and a 9-character EDNo, and
 * builds the ED501 from them. ParseFilename checks extension, total length and the two parts.
 * CreateEd501 then resolves ReceiverId through SwiftBic.Instance into ActualReceiver and checks
 * EDNo against the outgoing number range, recording each failure in the inherited error list.
 */
namespace beltatra.Gate.SAX
{
    using System;
    using syvelio.Ufebs;
    using obveza.Tools.Extensions;
    using beltatra.Cfg.ConfigMappers;
    using beltatra.Common.Tools;
    using beltatra.Gate.SAX.Properties;

    // ReSharper disable InconsistentNaming : namespaces "NG_NOTICE.FILNOT"
    internal class Ed501SwiftBicFilenameParser : AEd501FilenameParser
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Worked out as 1 + SWIFTBIC_LENGTH + 1 + EDNO_LENGTH = 1 + 11 + 1 + 9.
        /// </summary>
        private const int S_LEADING_FILE_NAME_LENGTH = 22;

        public override bool IsIdUis {  get { return false; } }

        protected override bool checkFilenameLength(string filenameWithoutExtension)
        {
            if (filenameWithoutExtension.Length != S_LEADING_FILE_NAME_LENGTH)
            {
                _errorMessages.Add(string.Format(Resource.gateFilenameLengthMismatched, S_LEADING_FILE_NAME_LENGTH));
                return false;
            }

            return true;
        }

        internal override bool ParseFilename(string filename, string filenameWithoutExtension)
        {
            // A wrong extension is recorded, but parsing goes on.
            checkFilenameExtension(filename);
            if (!checkFilenameLength(filenameWithoutExtension))
            {
                return false;
            }

            // Drops the leading 's'; a 22-character name with no '#', or with '#' in the wrong
            // place, gives the wrong part count or widths, e.g. 11 + '#' + 9 passes and 10 + '#' +
            // 10 fails.
            var filenameParts = filenameWithoutExtension.Substring(1).Split('#');

            if (filenameParts.Length != 2 || filenameParts[0].Length != SWIFTBIC_LENGTH || filenameParts[1].Length != EDNO_LENGTH)
            {
                _errorMessages.Add($"{Resource.IncorrectFileNameFormat}");
                return false;
            }

            ReceiverId = filenameParts[0];
            EDNo = filenameParts[1];
            return true;
        }

        internal override ED501 CreateEd501()
        {
            var ed501 = new ED501();
            var item = SwiftBic.Instance.find(ReceiverId);
            // A missing entry is recorded, but the ED501 is still built with a null
            // ActualReceiver.
            if (item == null)
            {
                _errorMessages.Add(Resource.gateIsoUcRecipientFind);
            }
            
            ed501.ActualReceiver = item?.UIS;

            // If EDNo does not parse, ed501.EDNo stays unset and EDNoValue keeps its prior value
            // (0 on a new parser), which then goes through the range check.
            if (long.TryParse(EDNo, out var longValue))
            {
                EDNoValue = longValue;
                ed501.EDNo = EDNoValue.ToString();
            }

            if (EDNoValue < Cfg.Helpers.EdNoRange.GetMin(Cfg.EnumTypes.SequenceType.Outgoing) || EDNoValue > Cfg.Helpers.EdNoRange.GetMax(Cfg.EnumTypes.SequenceType.Outgoing))
            {
                _errorMessages.Add(Resource.gateIsoMessageNumber);
            }

            ed501.EDAuthor = OperatorConfigMapper.ClientInfo.Uic;
            ed501.EDDate = OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString();

            return ed501;
        }
    }
}
