/*
 * Wraps a SOAP envelope exchanged with an isolated user and rewrites its addresses. The helper
 * takes one of two envelope variants and calls init in its constructor, so missing envelope parts
 * or an unknown user surface as a GateSaxException from construction. The variant for envelopes
 * coming from the user maps the author's UIC to a workplace number and, in perform, rewrites From
 * and To for onward sending. The variant for envelopes from the other side maps each To workplace
 * number back to a UIC. Both give storage attributes and a reference ID for duplicate checks, and
 * readEnvelope accepts only input that DocInquirer reports as SOAP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using obveza.Tools;
using obveza.Logs;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Envelope;
using syvelio.Ufebs;
using beltatra.Cfg.Constants;
  
namespace beltatra.Gate.SAX
{
  public  class IsolatedUserSoapEnvelopeHelper
  {
    /// <summary>
    /// Collects log lines from perform; performEnvelope prints them at Info or Error depending on
    /// Successful.
    /// </summary>
    public class PerformResult
    {
      public bool Successful { get; set; }

      public void addMessage(string message)
      {
        messages.Add(message);
      }

      public string[] getMessages()
      {
        return messages.ToArray();
      }

      private readonly List<string> messages = new List<string>();
    }

    /// <summary>
    /// Subclasses fill EDAuthor and UserWPNumber in init. DocInfo, RefID, fillStorageAttributes and
    /// existsInStorage depend on init having run and on DocInfo13 and MessageInfo13 being present.
    /// </summary>
    public abstract class IsolatedUserSoapEnvelope
    {
      protected SoapEnvelope Envelope;

      protected string EDAuthor;
      protected string UserWPNumber;
      protected string UserUIC;

      /// <summary>
      /// Built afresh on each read and always typed as Msg_Response, with the name and description
      /// looked up for that type.
      /// </summary>
      public DocInfo DocInfo
      {
        get
        {
          var docInfo = new DocInfo
          {
            strAuthor = EDAuthor,
            strDate = Envelope.DocInfo13.DocDate,
            strNumber = Envelope.DocInfo13.DocNo,
            docType = DocTypes.Msg_Response
          };

          docInfo.strName = BaseDocType.GetDocumentName(docInfo.docType);
          docInfo.strDesc = BaseDocType.GetDocumentDescription(docInfo.docType);

          return docInfo;
        }
      }

      public EDRefID RefID
      {
        get
        {
          return new EDRefID
          {
            EDAuthor = EDAuthor,
            EDDate = Envelope.DocInfo13.DocDate,
            EDNo = Envelope.DocInfo13.DocNo
          };
        }
      }

      /// <summary>
      /// Parsing happens in the base constructor, before a subclass constructor assigns its own
      /// fields.
      /// </summary>
      protected IsolatedUserSoapEnvelope(string filename)
      {
        Envelope = readEnvelope(filename);
      }

      protected IsolatedUserSoapEnvelope(Stream inputStream)
      {
        Envelope = readEnvelope(inputStream);
      }

      protected IsolatedUserSoapEnvelope(SoapEnvelope envelope)
      {
        Envelope = envelope;
      }

      public abstract void init();

      public abstract StorageAttributes getIncomeAttributes(string filename);

      public abstract StorageAttributes getPerformedAttributes(string filename);

      /// <summary>
      /// Fills the given object in place and returns it; State and Source are left to the caller.
      /// </summary>
      protected StorageAttributes fillStorageAttributes(StorageAttributes soap_attrs)
      {
        soap_attrs.DocType = DocTypes.Msg_Response;

        soap_attrs.EDNo = Envelope.DocInfo13.DocNo;
        soap_attrs.EDDate = Envelope.DocInfo13.DocDate;
        soap_attrs.EDAuthor = EDAuthor;
        soap_attrs.AppMessageId = Envelope.MessageInfo13.AppMessageID;
        soap_attrs.MessageId = Envelope.MessageInfo13.MessageID;
        soap_attrs.RefMessageId = Envelope.MessageInfo13.CorrelationMessageID;

        return soap_attrs;
      }

      /// <summary>
      /// Looks for a stored document with the same author, date and number.
      /// </summary>
      public bool existsInStorage(IInputStorageAdapterForGates storage)
      {
        var e_ref_id = RefID;
        return storage.ExistsEdRefId(e_ref_id.EDAuthor, e_ref_id.EDDate, e_ref_id.EDNo);
      }

      public void saveToFile(string filename)
      {
        // FileMode.Create replaces an existing file.
        using (var stream = new FileStream(filename, FileMode.Create))
        {
          Envelope.Save(stream);
        }
      }

      internal abstract PerformResult perform(string receiver_address_string);
    }

    public class IsolatedUserSoapEnvelopeFromUser : IsolatedUserSoapEnvelope
    {
      /// <summary>
      /// When true, init rejects an envelope whose first To address does not carry the configured
      /// UIC.
      /// </summary>
      private readonly bool VerifyReceiverAddress;

      public IsolatedUserSoapEnvelopeFromUser(string filename, bool verify_receiver_address)
        : base(filename)
      {
        VerifyReceiverAddress = verify_receiver_address;
      }

      public IsolatedUserSoapEnvelopeFromUser(Stream inputStream, bool verify_receiver_address)
        : base(inputStream)
      {
        VerifyReceiverAddress = verify_receiver_address;
      }

      public override void init()
      {
        // Both parts are required because every accessor in the base class reads them.
        if (Envelope.MessageInfo13 == null || Envelope.DocInfo13 == null)
          throw new GateSaxException(Resource.gateSoapEnvelopeNotHaveRequiredData);

        EDAuthor = string.Empty;
        if (Envelope.DocInfo13 != null)
          EDAuthor = Envelope.DocInfo13.DocAuthor;
        UserUIC = EDAuthor;
        // The author's UIC must map to a workplace number or init throws; that number is later
        // placed into the From address by perform.
        UserWPNumber = beltatraCfg.UicMatchingGuide.GetArmNumberByUic(EDAuthor);
        if (UserWPNumber == null)
          throw new GateSaxException(Resource.gateAgentIsolatedUserNotFound);

        if (VerifyReceiverAddress && !isCorrectReceiverAddress(Envelope.MessageInfo13))
          throw new GateSaxException(Resource.gateSoapEnvelopeHaveIncorrectAddress);
      }

      /// <summary>
      /// Only the first To entry is compared; an empty list, or either address failing to parse,
      /// yields false.
      /// </summary>
      private bool isCorrectReceiverAddress(MessageInfo13 message_info)
      {
        if (message_info.To.Count == 0)
          return false;

        var info_to = SoapAddress.TryParse(message_info.To[0]);
        var info_from = SoapAddress.TryParse(beltatraCfg.Envelope.From);
        return info_to != null && info_from != null && info_to.UIC == info_from.UIC;
      }

      /// <summary>
      /// Incoming user envelopes are registered with source Kartej; the performed variant sets the
      /// same fields but leaves State unset.
      /// </summary>
      public override StorageAttributes getIncomeAttributes(string filename)
      {
        var soap_attrs = new StorageAttributes { FileName = filename };
        fillStorageAttributes(soap_attrs);
        soap_attrs.State = DocState.Registered;
        soap_attrs.Source = DocSource.Kartej;

        return soap_attrs;
      }

      public override StorageAttributes getPerformedAttributes(string filename)
      {
        var soap_attrs = new StorageAttributes { FileName = filename };
        fillStorageAttributes(soap_attrs);
        soap_attrs.Source = DocSource.Kartej;
        return soap_attrs;
      }

      /// <summary>
      /// Needs at least one To entry for First. From becomes the configured From address with its
      /// workplace number replaced by the user's, To becomes the single given receiver, and both
      /// changes are reported as old and new values.
      /// </summary>
      internal override PerformResult perform(string receiver_address_string)
      {
        var old_from = Envelope.MessageInfo13.From;
        var old_to = Envelope.MessageInfo13.To.First();

        var from_addr = new SoapAddress(beltatraCfg.Envelope.From) {WPNumber = UserWPNumber};
        var to_addr = new SoapAddress(receiver_address_string);

        Envelope.MessageInfo13.From = from_addr.ToString();
        Envelope.MessageInfo13.To = new List<string> {to_addr.ToString()};

        var perform_result = new PerformResult();
        perform_result.addMessage(string.Format(Resource.gateAgentSenderAddressChanged, old_from,
                                                Envelope.MessageInfo13.From));
        perform_result.addMessage(string.Format(Resource.gateAgentReceiverAddressChanged, old_to,
                                                Envelope.MessageInfo13.To.First()));

        perform_result.Successful = true;

        return perform_result;
      }
    }

    public class IsolatedUserSoapEnvelopeFromSyvelio : IsolatedUserSoapEnvelope
    {
      public IsolatedUserSoapEnvelopeFromSyvelio(string filename)
        : base(filename)
      {
      }

      public IsolatedUserSoapEnvelopeFromSyvelio(Stream inputStream)
        : base(inputStream)
      {
      }

      public IsolatedUserSoapEnvelopeFromSyvelio(SoapEnvelope envelope)
        : base(envelope)
      {
      }

      /// <summary>
      /// UserWPNumber is taken from the To address only when there is exactly one; otherwise it
      /// stays unset.
      /// </summary>
      public override void init()
      {
        if (Envelope.MessageInfo13 == null || Envelope.DocInfo13 == null)
          throw new GateSaxException(Resource.gateSoapEnvelopeNotHaveRequiredData);

        EDAuthor = string.Empty;
        if (Envelope.DocInfo13 != null)
          EDAuthor = Envelope.DocInfo13.DocAuthor;
        if (Envelope.MessageInfo13.To.Count == 1)
          UserWPNumber = new SoapAddress(Envelope.MessageInfo13.To.First()).WPNumber;
      }

      /// <summary>
      /// Stored with source Portal and no State; the performed attributes are identical.
      /// </summary>
      public override StorageAttributes getIncomeAttributes(string filename)
      {
        var soap_attrs = new StorageAttributes { FileName = filename };
        fillStorageAttributes(soap_attrs);
        soap_attrs.Source = DocSource.Portal;
        return soap_attrs;
      }

      public override StorageAttributes getPerformedAttributes(string filename)
      {
        return getIncomeAttributes(filename);
      }

      /// <summary>
      /// Each To address whose workplace number maps to a UIC is rebuilt as prefix, UIC and
      /// workplace number. Unmapped addresses are kept as they were, in the same order.
      /// </summary>
      internal override PerformResult perform(string receiver_address_string)
      {
        var perform_result = new PerformResult();
        var new_values = new List<string>(Envelope.MessageInfo13.To.Count);

        foreach (var soap_address in Envelope.MessageInfo13.To)
        {
          var upd_soap_address = new SoapAddress(soap_address);
          var new_uic = beltatraCfg.UicMatchingGuide.GetUicByArmNumber(upd_soap_address.WPNumber);
          if (string.IsNullOrEmpty(new_uic))
            new_values.Add(soap_address);
          else
            new_values.Add(UicConst.UIC_PREFIX + new_uic + upd_soap_address.WPNumber);
        }

        // From keeps the prefix and the UIC_LENGTH characters after it from the configured From,
        // so any trailing workplace part is dropped. The configured value must be at least prefix
        // plus UIC long, or Substring throws.
        Envelope.MessageInfo13.From = UicConst.UIC_PREFIX +
                                      beltatraCfg.Envelope.From.Substring(UicConst.UIC_PREFIX_LENGTH,
                                                                      UicConst.UIC_LENGTH);
        // The old and new lists are logged together as one comma-separated message.
        var old_values = string.Join(", ", Envelope.MessageInfo13.To);
        Envelope.MessageInfo13.To = new_values;
        var upd_values = string.Join(", ", Envelope.MessageInfo13.To);
        perform_result.addMessage(string.Format(Resource.gateAgentReceiverAddressChanged, old_values, upd_values));

        perform_result.Successful = true;

        return perform_result;
      }
    }

    /// <summary>
    /// Set once, and init is called immediately, so later calls work on an envelope that has passed
    /// init.
    /// </summary>
    private readonly IsolatedUserSoapEnvelope Envelope;

    public DocInfo DocInfo
    {
      get { return Envelope.DocInfo; }
    }

    public IsolatedUserSoapEnvelopeHelper(IsolatedUserSoapEnvelope envelope)
    {
      Envelope = envelope;
      Envelope.init();
    }

    /// <summary>
    /// Opens the file read-only and closes it once parsing finishes.
    /// </summary>
    public static SoapEnvelope readEnvelope(string filename)
    {
      SoapEnvelope result = null;
      using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
      {
        result = readEnvelope(stream);
      }
      return result;
    }

    public static SoapEnvelope readEnvelope(Stream inputStream)
    {
      // Input that is not SOAP is rejected with ObvezaApplicationException before any envelope is
      // built.
      var doc_info = DocInquirer.GetStreamInfo(inputStream);

      if (!doc_info.docType.IsSOAP())
        throw new ObvezaApplicationException(Resource.gateSoapEnvelopeRequiredException);

      var envelope = new SoapEnvelope();
      envelope.Read(inputStream);

      return envelope;
    }

    public bool existsInStorage(IInputStorageAdapterForGates storage)
    {
      return Envelope.existsInStorage(storage);
    }

    public bool performEnvelope(string receiver_address_string, string gateName)
    {
      // The Successful flag picks the log level for every message and is returned; both perform
      // methods shown set it to true.
      var perform_result = Envelope.perform(receiver_address_string);
      foreach (var message in perform_result.getMessages())
        ObvezaLog.Print(perform_result.Successful ? LogMsgTypes.Info : LogMsgTypes.Error, gateName, message);
      return perform_result.Successful;
    }

    public void saveEnvelopeToFile(string filename)
    {
      Envelope.saveToFile(filename);
    }

    public StorageAttributes getIncomeAttributes(string filename)
    {
      return Envelope.getIncomeAttributes(filename);
    }

    public StorageAttributes getPerformedAttributes(string filename)
    {
      return Envelope.getPerformedAttributes(filename);
    }
  }
}
