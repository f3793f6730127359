/*
 * Base gate for own-format ED501 messages. Items sit in one shared concurrent queue, and each
 * item's CurrentProcessor says which processor acts on it next. processQueueItem runs the
 * subclass's processOwnFormat and, on success, hands the item to the store processor; if the file
 * is missing, it hands the item to the remover. processOwnFormatMessage registers the EDRefId for
 * duplicate checking, validates the message and builds a ClientProcessedMessage. StoreMessage
 * saves that message and then unregisters the EDRefId, so with duplicate checking on, the
 * in-memory registration lasts from building to storing, or until building fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Cfg.SectionMappers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.Helpers;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX.OwnFormatsProcessing
{
	public abstract class AGateEd501 : FileRegistratorGate
	{
		protected const string FILE_EXTENSION = ".ED501";
		
		/// <summary>
		/// The processors created below share this single queue. An item's CurrentProcessor decides
		/// which of them acts on it.
		/// </summary>
		protected readonly ConcurrentQueue<Ed501QueueItem> _queue = new ConcurrentQueue<Ed501QueueItem>();
		
		protected readonly AQueueProcessor _makeKaQueueProcessor;
		protected readonly AQueueProcessor _storeQueueProcessor;
		protected readonly AQueueProcessor _removeItemQueueProcessor;
		
		/// <summary>
		/// Tracks EDRefIds that are currently in flight, so a second copy is rejected before either
		/// copy reaches storage.
		/// </summary>
		private readonly EdRefIdDuplicatesChecker _edRefIdDuplicatesChecker = new EdRefIdDuplicatesChecker();
		
		protected AGateEd501(string name, GateComponentType componentType, IMessageRegistrarFactory registrarFactory, CasTransportMapper casTransport, ICasInputChannelParameters gateParameters) 
			: base(name, componentType, registrarFactory, casTransport, gateParameters)
		{
			// StoreMessage forwards messages in BankPfr mode only when this path is non-empty.
			_outPath = Directories.Exchange.Snd;
			_makeKaQueueProcessor = new OwnFormatProcessor(this, _queue, new AdaptiveDelay(100, 5));
			_storeQueueProcessor = new QueueSaver<Ed501QueueItem>(this, _queue, new AdaptiveDelay(50, 4));
			_removeItemQueueProcessor = new QueueItemRemover<Ed501QueueItem>(GateName, _queue, new AdaptiveDelay(50, 4));
		}

		internal abstract bool processOwnFormat(Ed501QueueItem item);

		/// <summary>
		/// A lazy iterator: the checks run only while the caller enumerates it, and it yields one
		/// message per failed check. For example, an empty EDAuthor plus an EDNo of "abc" yields
		/// two messages. EDNo must parse as a long within the INPUT_SEQ range.
		/// </summary>
		protected IEnumerable<string> CheckEd501(ED501 ed501)
		{
			if (string.IsNullOrEmpty(ed501.EDAuthor))
				yield return Resource.gateIsoUcSenderFind;
			if (string.IsNullOrEmpty(ed501.ActualReceiver))
				yield return Resource.gateIsoUcRecipientFind;

			long edNo;
			if (!long.TryParse(ed501.EDNo, out edNo) ||
			    edNo < EdNoRange.GetMin(SequenceType.INPUT_SEQ) || edNo > EdNoRange.GetMax(SequenceType.INPUT_SEQ))
				yield return Resource.gateIsoMessageNumber;
		}

		public override bool initialize()
		{
			PrintInputSourceParameters();
			PrintOutResourceParameters();

			printLog(LogMsgTypes.Info, Resource.gateMaxSize + (beltatraCfg.Own.SizeCheck ? Resource.gateDoCheck : Resource.gateDoNotCheck));
			if (beltatraCfg.Own.SizeCheck)
				printLog(LogMsgTypes.Info, Resource.gateMaxSize + beltatraCfg.Own.Size);
			return true;
		}

		/// <summary>
		/// The save must come before clearing and removing the source. The finally block
		/// unregisters the EDRefId even when Save throws, so the in-memory checker does not keep
		/// rejecting it.
		/// </summary>
		protected override void StoreMessage(RegistratorQueueItem queueItem)
		{
			var clientProcessedMessage = queueItem.ProcessedMessage as ClientProcessedMessage;

			try
			{
				queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);
				queueItem.SourceMessage.ClearSources(true);
				Remove(queueItem.SourceMessage);
			}
			finally
			{
				if (beltatraCfg.Processing.UseDuplicateCheck)
				{
					if (clientProcessedMessage?.ProcessingData?.EdRefId != null)
						_edRefIdDuplicatesChecker.Unregister(clientProcessedMessage.ProcessingData.EdRefId);
				}
			}

			// Reached only if the save succeeded. It marks the stored message as registered and
			// raises the outgoing-message event.
			if (beltatraCfg.Mode == WorkMode.BankPfr && !string.IsNullOrEmpty(_outPath) && clientProcessedMessage != null)
			{
				clientProcessedMessage.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.AsRegistered);
				InvokeOnOutMessage(clientProcessedMessage.ProcessingData);
			}
		}
		
		/// <summary>
		/// Returns false when processOwnFormat returns false, and the item keeps its current
		/// processor, so it is tried again on the next pass. Exceptions other than
		/// FileNotFoundException propagate to the caller.
		/// </summary>
		internal bool processQueueItem(Ed501QueueItem item)
		{
			try
			{
				if (processOwnFormat(item))
				{
					item.CurrentProcessor = _storeQueueProcessor;
					return true;
				}
			}
			catch (FileNotFoundException exc)
			{
				// The source file is gone, so the item is sent to the remover instead of being
				// retried.
				item.CurrentProcessor = _removeItemQueueProcessor;
				printLog(LogMsgTypes.Error, exc.Message);
				printLog(LogMsgTypes.Debug, exc.ToString());
			}

			return false;
		}
		
		protected AProcessedMessage processOwnFormatMessage(GateMessage sourceGateMessage, string ed501Filename, ED501 ed501, string workplaceNumber)
		{
			// The in-memory register comes first so that concurrent copies are caught. If it
			// fails, the exception is thrown outside the try, so the other copy's registration is
			// left in place.
			if (beltatraCfg.Processing.UseDuplicateCheck && !_edRefIdDuplicatesChecker.Register(ed501))
				throw new GateSaxException(Resource.gateDuplicateCheckFailedException + " : " + 
				                           ed501.EDAuthor + " " + ed501.EDDate + " " + ed501.EDNo);
			
			try
			{
				// The storage lookup catches messages that were stored earlier, which the
				// in-memory register no longer holds.
				if (beltatraCfg.Processing.UseDuplicateCheck && BeltatraStg.GateStorages.Input.ExistsEdRefId(ed501.EDAuthor, ed501.EDDate, ed501.EDNo))
					throw new GateSaxException(Resource.gateDuplicateCheckFailedException + " : " + 
					                           ed501.EDAuthor + " " + ed501.EDDate + " " + ed501.EDNo);
				
				ed501.ProprietoryDocumentStream = sourceGateMessage.InputStream;
				// The source filename is encoded as Windows-1251 bytes and then as Base64.
				ed501.ProprietoryAttachment = Convert.ToBase64String(Encoding.GetEncoding(1251).GetBytes(sourceGateMessage.Filename));

				long fileSize;
				// The size check also returns fileSize for use in the error text.
				if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed501, out fileSize))
					throw new GateSaxException(string.Format(Resource.gateIncorrectFileSize, sourceGateMessage.Filename, fileSize, beltatraCfg.Own.Size));

				doLogicalControl(ed501);

				var processingData = new MessageProcessingData(ed501Filename, new DocInfo(ed501), DocSource.InputClientElectronicMessage, workplaceNumber);
				var message = new ClientProcessedMessage(sourceGateMessage.GateName, ed501, processingData);

				if (beltatraCfg.Mode == WorkMode.BankPfr)
					message.MakeSigEnvelope();

				return message;
			}
			catch (Exception) when (beltatraCfg.Processing.UseDuplicateCheck)
			{
				_edRefIdDuplicatesChecker.Unregister(ed501);
				throw;
			}
		}

		/// <summary>
		/// Runs only when UseLogicalCheckGate is set. Both the author and the receiver must be
		/// found by findUIS, and EDNo must lie within the ED_SEQ range. A non-numeric EDNo throws
		/// from int.Parse, which still reaches the unregistering catch.
		/// </summary>
		private void doLogicalControl(ED501 ed501)
		{
			if (beltatraCfg.Processing.UseLogicalCheckGate)
			{
				var swiftBic = SwiftBic.Instance;

				if (swiftBic.findUIS(ed501.EDAuthor) == null)
					throw new GateSaxException(string.Format(Resource.gateEDAuthorNotFoundException, ed501.EDAuthor));

				if (swiftBic.findUIS(ed501.ActualReceiver) == null)
					throw new GateSaxException(string.Format(Resource.gateActualReceiverNotFoundException, ed501.ActualReceiver));

				if (int.Parse(ed501.EDNo) < EdNoRange.GetMin(SequenceType.ED_SEQ) ||
				    int.Parse(ed501.EDNo) > EdNoRange.GetMax(SequenceType.ED_SEQ))
					throw new GateSaxException(Resource.gateIncorrectEDNo + ed501.EDNo);
			}
		}
	}
}
