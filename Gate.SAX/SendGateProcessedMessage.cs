/*
 * Carries a SOAP envelope ready for storage, either as a file already written to disk or as raw
 * bytes. Save inserts whichever form is present and marks the message as stored. When asked, it
 * also removes the file afterward.
 */
using System.IO;
using obveza.Logs;
using beltatra.Cfg.Constants;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX
{
  internal class SendGateProcessedMessage : AProcessedMessage
  {
    /// <summary>
    /// Becomes true only after the insert in Save returns, and InStorage reports it.
    /// </summary>
    private bool _inStorage;

    public override bool InStorage
    {
      get { return _inStorage; }
    }

    public  StorageAttributes Attributes { get; }
    public  byte[] SoapEnvelopeData { get; }
    public  string StoredInFilename { get; }
    public  bool NeedDeleteStored { get; }

    public SendGateProcessedMessage(SendGateMessage sourceMessage, StorageAttributes attributes, 
                                    string storedIntoFilename, bool deleteStoredFile)
      : base(sourceMessage.GateName, sourceMessage.Filename)
    {
      Attributes = attributes;
      StoredInFilename = storedIntoFilename;
      NeedDeleteStored = deleteStoredFile;
    }

    /// <summary>
    /// Leaves StoredInFilename null, so Save never deletes anything for this form.
    /// </summary>
    public SendGateProcessedMessage(SendGateMessage sourceMessage, StorageAttributes attributes, byte[] soapEnvelopeData)
      : base(sourceMessage.GateName, sourceMessage.Filename)
    {
      Attributes = attributes;
      SoapEnvelopeData = soapEnvelopeData;
      NeedDeleteStored = false;
    }

    public override void Save(beltatra.Stg.IStorage storage)
    {
      // A null byte array selects the file-path overload; the storage name returned is only
      // logged.
      var new_filename = SoapEnvelopeData == null
                           ? storage.Insert(StoredInFilename, Attributes)
                           : storage.Insert(SoapEnvelopeData, Attributes);
      _inStorage = true;
      ObvezaLog.PrintFileName(LogMsgTypes.Debug, GateName, SourceFilename, Resource.gateLogSentEnvMessFileStored, SourceFilename, new_filename);

      // The delete runs only after a successful insert, so a failed insert keeps the file.
      if(NeedDeleteStored && File.Exists(StoredInFilename))
      {
        File.Delete(StoredInFilename);
      }
    }
  }
}
