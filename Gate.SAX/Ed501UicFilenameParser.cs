/*
 * Parses ED501 file names that start with a digit: the first UIC_LENGTH characters are ReceiverId
 * and the rest, up to nine characters, is EDNo. CreateEd501 copies ReceiverId into ActualReceiver.
 * It fills EDNo from the name or, when the name has none, from the outgoing sequence.
 */
namespace beltatra.Gate.SAX
{
    using syvelio.Ufebs;
    using obveza.Tools.Extensions;
    using beltatra.Cfg;
    using beltatra.Cfg.ConfigMappers;
    using beltatra.Cfg.Helpers;
    using beltatra.Gate.SAX.Properties;

    // ReSharper disable InconsistentNaming : namespaces "NG_NOTICE.FILNOT"
    internal class Ed501UicFilenameParser : AEd501FilenameParser
    // ReSharper restore InconsistentNaming
    {
        protected override bool checkFilenameLength(string filenameWithoutExtension)
        {
            // Accepts 10 to 19 characters, e.g. "1234567890" gives an empty EDNo and
            // "1234567890123456789" gives a nine-character one.
            if (filenameWithoutExtension.Length is < UIC_LENGTH or > 19)
            {
                _errorMessages.Add(Resource.gateServiceOfficeOwnFilenameLength);
                return false;
            }

            return true;
        }

        internal override bool ParseFilename(string filename, string filenameWithoutExtension)
        {
            if (!checkFilenameLength(filenameWithoutExtension))
            {
                return false;
            }

            ReceiverId = filenameWithoutExtension.Substring(0, UIC_LENGTH);
            EDNo = filenameWithoutExtension.Substring(UIC_LENGTH);
            return true;
        }

        internal override ED501 CreateEd501()
        {
            var ed501 = new ED501 { ActualReceiver = ReceiverId };
            // An empty EDNo means the name was exactly UIC_LENGTH long, so the number is taken
            // from BeltatraSeq for the client's Uic.
            if (string.IsNullOrEmpty(EDNo))
            {
                EDNoValue = BeltatraSeq.GetCurrentNoWithShift(Cfg.EnumTypes.SequenceType.Outgoing, OperatorConfigMapper.ClientInfo.Uic);
            }
            else
            {
                // A non-numeric EDNo leaves EDNoValue at its prior value (0 on a new parser), and
                // that value is still written to ed501.EDNo below.
                if (long.TryParse(EDNo, out var longValue))
                    EDNoValue = longValue;
            }
            ed501.EDNo = EDNoValue.ToString();

            // An out-of-range number is recorded, but the ED501 is still returned, so callers must
            // check ErrorMessages.
            if (EDNoValue < EdNoRange.GetMin(Cfg.EnumTypes.SequenceType.Outgoing) || EDNoValue > EdNoRange.GetMax(Cfg.EnumTypes.SequenceType.Outgoing))
            {
                _errorMessages.Add(Resource.gateIsoMessageNumber);
            }

            ed501.EDAuthor = OperatorConfigMapper.ClientInfo.Uic;
            ed501.EDDate = OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString();

            return ed501;
        }

    }
}
