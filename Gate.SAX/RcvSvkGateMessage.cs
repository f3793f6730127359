/*
 * Source message for data received as a byte array. The bytes are exposed as an in-memory
 * InputStream and are the content written to the Error storage when the message is rejected.
 */
using System.IO;
using syvelio.Ufebs;
using obveza.Logs;
using beltatra.Stg;
using Resource = beltatra.Gate.SAX.Properties.Resource;

namespace beltatra.Gate.SAX;

public class RcvSvkGateMessage : ASourceGateMessage
{
    private readonly byte[] _data;

    public RcvSvkGateMessage(string gateName, string filename, byte[] data) : base(gateName, filename)
    {
        _data = data;
        InputStream = new MemoryStream(_data);
        ObvezaLog.PrintFileName(LogMsgTypes.INFO, GateName, Filename, Resource.gateLogFilenameGenerated, Filename);
    }

    /// <summary>
    ///  Возвращает аттрибуты из сообщения, при условии что InputStream контейнит его 
    ///  код ЭС в тоге контейнера EDNo (после проверки того что EDNo числовое и EDAuthor также числовое)
    ///  дата EDDate берется из сообщения, если она корректна, иначе текущая.
    /// </summary>
    public override StorageAttributes createErrorStorageAttributes(string reason)
    {
        // Defaults used when parsing fails or yields nothing: today's date, ER_SIGN state, no
        // number, author or type.
        StorageAttributes attributes = new StorageAttributes
        {
            FileName = Filename,
            Reason = reason,
            EDDate = System.DateTime.Now.ToString("yyyy-MM-dd"),
            State = DocState.ER_SIGN
        };

        try
        {
            DocInfo info = DocInquirer.GetStreamInfo(InputStream);
            if (info != null)
            {
                // The number is kept only if it is all digits and shorter than 10 characters.
                // "12345" is kept, while an 11-digit value becomes null.
                attributes.EDNo = info.strNumber is { Length: < 10 } && obveza.Tools.ValueInq.IsDigits(info.strNumber)
                    ? info.strNumber
                    : null;

                if (info.strDate is not null && obveza.Tools.ValueInq.IsDate(info.strDate))
                    attributes.EDDate = info.strDate;

                // The author must be exactly 10 digits; anything else is stored as null.
                attributes.EDAuthor = info.strAuthor is { Length: 10 } && obveza.Tools.ValueInq.IsDigits(info.strAuthor)
                    ? info.strAuthor
                    : null;
                attributes.DocType = info.docType;
            }
        }
        catch (System.Exception)
        {
            //ignore parse error
        }

        return attributes;
    }

    protected override void ClearSources()
    {
        CloseInputStream();
    }

    protected override string insertIntoErrorStorage(StorageAttributes attrs)
    {
        // A null byte array is stored as an empty record body rather than passed on.
        return BeltatraStg.GateStorages.Error.Insert(_data == null ? new byte[]{} : _data, attrs);
    }
}
