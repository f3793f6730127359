/*
 * Base class for processed UFEBS messages. It holds the source stream and log file name, records
 * errors, and saves the source into storage with attributes from DocInfo. makeUfebsMessage
 * inspects the input and returns either a signature-envelope variant or a plain ED variant. The
 * copy constructor lets one processed message produce another that shares the same stream, log
 * file and error flag.
 */
using System;
using System.IO;
using System.Text;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using beltatra.Common.Tools;
using beltatra.Gate.ProcessingData;
using beltatra.Stg;

namespace beltatra.Gate.SAX
{
  public abstract class UfebsGateProcessedMessage : ClientProcessedMessage
  {
    public string LogFilename { get; protected set; }

    public bool HasError { get; protected set; }

    protected Stream SourceStream { get; set; }

    public Stream EdStream { get; protected set; }

    private string _logMessagePrefix = string.Empty;

    private readonly EDSerializer EdSerializer = new EDSerializer();

    protected UfebsGateProcessedMessage(UfebsGateMessage sourceMessage, MessageProcessingData processingData)
      : base(sourceMessage.GateName, processingData)
    {
      SourceStream = sourceMessage.InputStream;
      LogFilename = sourceMessage.LogFilename;
    }

    protected UfebsGateProcessedMessage(UfebsGateProcessedMessage parentMessage)
      : base(parentMessage.GateName, parentMessage.ProcessingData)
    {
      SourceStream = parentMessage.SourceStream;
      LogFilename = parentMessage.LogFilename;
      HasError = parentMessage.HasError;
    }

    public bool hasCorrectEdEncoding()
    {
      var encoding = DocInquirer.GetStreamEncoding(EdStream);

      // Accepts code page 1251 or UTF-8 (65001); any other detected encoding returns false.
      return encoding.CodePage == 1251 || encoding.CodePage == Encoding.UTF8.CodePage;
    }

    public ED deserializeEd()
    {
      // Returns null rather than throwing when no ED stream was set.
      if(EdStream == null)
        return null;

      return (ED) EdSerializer.Deserialize(EdStream);
    }

    public override void Save(IStorage storage)
    {
      var attrs = new StorageAttributes
      {
        FileName = SourceFilename,
        DocType = DocInfo.docType,
        State = DocState.Registered,
        Source = ProcessingData.DocSource,
        EDNo = DocInfo.strNumber,
        EDDate = DocInfo.strDate,
        EDAuthor = DocInfo.strAuthor
      };

      // Rewinds first because earlier inspection may have left the stream at any position; the
      // storage ID that comes back is kept in ProcessingData.
      SourceStream.Seek(0, SeekOrigin.Begin);
      ProcessingData.IdInStorage = storage.Insert(SourceStream, attrs);
    }

    public override void UpdateStatus(IStorage storage, DocState newState)
    {
      try
      {
        // Status update failures are logged, not rethrown, so processing continues.
        base.UpdateStatus(storage, newState);
      }
      catch(Exception ex)
      {
        ObvezaLog.Print(LogMsgTypes.Error, GateName, ex.ToString());
      }
    }

    public static UfebsGateProcessedMessage makeUfebsMessage(GateMessage sourceMessage)
    {
      // The source must be a UfebsGateMessage, since msg is dereferenced right away.
      var msg = sourceMessage as UfebsGateMessage;
      var data = DocInquirer.GetStreamInfo(msg.InputStream);
      // Only SigEnvelope gets its own type; every other document type goes to EdProcessedMessage.
      if((DocTypes) data.docType == DocTypes.SigEnvelope)
        return new SigEnvelopeProcessedMessage(msg, data);
      return new EdProcessedMessage(msg, data);
    }

    public void SetLogMessagePrefix(string prefix)
    {
      _logMessagePrefix = prefix;
    }

    public void writeErrorToLog(string errorMessage)
    {
      // HasError is set even when no log file is configured; the text is appended in code page
      // 1251 with the current prefix.
      HasError = true;
      if(!string.IsNullOrEmpty(LogFilename))
      {
        using(var logger = new StreamWriter(LogFilename, true, Encoding.GetEncoding(1251)))
        {
          logger.WriteLine(_logMessagePrefix + errorMessage);
        }
      }
    }

    internal void setWorkplaceNumber(ED ed)
    {
      string workplceNumber = WorkplaceNumberExplorer.GetWorkplaceNumber(ed);
      // An empty result leaves any earlier workplace number in place.
      if(!string.IsNullOrEmpty(workplceNumber))
      {
        ProcessingData.WorkplaceNumber = workplceNumber;
      }
    }
  }
}
