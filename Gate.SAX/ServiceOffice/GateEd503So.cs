/*
 * Gate that accepts SWIFT MT files from service office clients and wraps each one in an ED503 when
 * the service office work mode is enabled. The filename must look like
 * date#senderBIC#receiverBIC#number.ED503. process checks the file, builds the ED503 from its name
 * and cross-checks both BICs against the SWIFT header blocks. It then resolves the author UIC and
 * the actual receiver UIS, runs duplicate checks against memory and storage, and packs the MT text
 * into a SwiftContainer. An EdRefId is registered in the in-memory duplicates checker during
 * processing and unregistered either on failure or after StoreMessage has saved the message.
 */
using syvelio.Ufebs;
using syvelio.Ufebs.SWIFT;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.Helpers;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.SwiftMtProcessing;
using beltatra.Stg;

namespace beltatra.Gate.SAX.ServiceOffice {
	public sealed class GateEd503So : AGateEd503 {
		#region AGateEd503 overrides

		protected override bool IsGateEnabled => beltatraCfg.IsServiceOfficeWorkMode();

		#endregion AGateEd503 overrides

		#region constructors

		#region Конструктор

		public GateEd503So(IMessageRegistrarFactory registrarFactory) : base(
			Properties.Resource.gateSwiftName,
			GateComponentType.ServiceOfficeSwiftMt,
			registrarFactory,
			beltatraCfg.CasTransport,
			beltatraCfg.ServiceOffice.SwiftMt) {
			// The remover is created here over _ed503Queue so that the processors listed next work
			// on the same queue that registerMessage fills.
			_removeItemQueueProcessor = new QueueItemRemover<QueueItem>(GateName, _ed503Queue, new AdaptiveDelay(50, 4));
			QueueProcessors = new AQueueProcessor[] { _makeKaQueueProcessor,
				_removeItemQueueProcessor, _storeQueueProcessor };
		}

		#endregion Конструктор

		#endregion constructors

		#region AGateEd503

		protected override void registerMessage(GateMessage message) {
			#region backlog control

			// Same backpressure as the other gates: wait while more than 500 items are queued,
			// unless cancellation has been requested.
			while (_ed503Queue.Count > 500 && !_cancellationTokenSource.IsCancellationRequested) {
				System.Threading.Thread.Sleep(100);
			}

			#endregion backlog control

			_ed503Queue.Enqueue(new QueueItem(message, _makeKaQueueProcessor));
		}

		protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo) {
			return new SwiftMtGateMessage(GateName, queueFileInfo, true);
		}

		#endregion AGateEd503

		#region private members

		private readonly EdRefIdDuplicatesChecker _edRefIdDuplicatesChecker = new EdRefIdDuplicatesChecker();

		protected AProcessedMessage process(GateMessage sourceGateMessage) {
			// A null result means no processed message is produced for this item.
			if (IsFileRegistrar && !File.Exists(sourceGateMessage.FullFilename)) {
				// File doesn't exist. Some application has moved this file.
				return null;
			}

			if (IsFileRegistrar &&
				(File.GetAttributes(sourceGateMessage.FullFilename) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
				// File is being written now
				printLogFileName(LogMsgTypes.Warning, sourceGateMessage.Filename,
					string.Format(Properties.Resource.gateLogReadOnlyFileIsIgnoredWarning, sourceGateMessage.Filename));
				return null;
			}

			// Проверка размера файла-транспортного пакета
			if (!AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.ED503, sourceGateMessage.InputStream.Length)) {
				throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
					sourceGateMessage.Filename, sourceGateMessage.InputStream.Length, beltatraCfg.Swift.Size));
			}

			var ed503 = createEd503(sourceGateMessage.Filename);
			var swiftDocument = createSwiftDocument(sourceGateMessage as SwiftMtGateMessage);
			// The filename BICs were upper-cased in fillEd503 and the comparison is
			// case-sensitive, so the header codes must match them exactly.
			if (ed503.SenderSWIFTBIC != swiftDocument.H1.LTCode11) {
				throw new GateSaxException(string.Format(Properties.Resource.gateSenderSwiftBicNotMatched, swiftDocument.H1.LTCode11));
			}

			if (ed503.ReceiverSWIFTBIC != swiftDocument.H2.LTCode11) {
				throw new GateSaxException(string.Format(Properties.Resource.gateReceiverSwiftBicNotMatched, swiftDocument.H2.LTCode11));
			}

			var serviceOfficeClientInfo = beltatraCfg.ServiceOfficeClients.GetClientInfoBySwiftBic(swiftDocument.H1.LTCode11);
			if (serviceOfficeClientInfo == null) {
				throw new GateSaxException(Properties.Resource.gateIsoUcSenderFind);
			}

			var uic = serviceOfficeClientInfo.UIC;
			// A client entry with a null UIC yields an empty author rather than null.
			ed503.EDAuthor = uic ?? string.Empty;

			#region Контроль на дубликат

			// This registration happens before the try block. When Register reports a duplicate,
			// the exception is thrown without unregistering, so the entry held by the other
			// in-flight message stays in place.
			if (beltatraCfg.Processing.UseDuplicateCheck && !_edRefIdDuplicatesChecker.Register(ed503)) {
				throw new GateSaxException(
					$"{Properties.Resource.gateDuplicateCheckFailedException} : {ed503.EDAuthor} {ed503.EDDate} {ed503.EDNo}");
			}

			#endregion Контроль на дубликат

			// Any failure after a successful registration unregisters the EdRefId and rethrows, so
			// a later retry of the same file is not rejected as a duplicate. The exception filter
			// matches the condition under which registration happened.
			try {
				// The in-memory check only covers messages still in flight, while this storage
				// lookup catches ones that were already saved.
				if (beltatraCfg.Processing.UseDuplicateCheck
					  && BeltatraStg.GateStorages.Input.ExistsEdRefId(ed503.EDAuthor, ed503.EDDate, ed503.EDNo)) {
					throw new GateSaxException(
						$"{Properties.Resource.gateDuplicateCheckFailedException} : {ed503.EDAuthor} {ed503.EDDate} {ed503.EDNo}");
				}

				// определение UIS для SWIFT-BIC получателя из справочника 574
				var serviceOfficeSwiftInstance = ServiceOfficeSwiftBic.Instance;
				var actualReceiver = getUisForSwitfBic(serviceOfficeSwiftInstance, swiftDocument.H2);
				if (actualReceiver == null) {
					throw new GateSaxException(string.Format(Properties.Resource.gateSwiftReceiverSWIFTBICNotFoundException, swiftDocument.H2.LTCode11));
				}
				ed503.ActualReceiver = actualReceiver;

				// The message type gets the "MT" prefix, for example "103" becomes "MT103", and
				// the whole SWIFT text is stored together with the session number from H1.
				var swiftContainer = new SwiftContainer(swiftDocument.H1.TerminalSessionNum, "MT" + swiftDocument.H2.MsgType, swiftDocument.Swift);
				ed503.SWIFTContainer.Add(swiftContainer);
				// The quantity is the container count after adding, written as a string.
				ed503.SWIFTContainerQuantity = ed503.SWIFTContainer.Count.ToString();

				var ed503GateProcessedMessage = new Ed503GateProcessedMessage(GateName, ed503, serviceOfficeClientInfo.WorkplaceNumber);
				if (beltatraCfg.Mode == WorkMode.Gateway) {
					// A signature envelope is only made in Gateway mode; otherwise the processed
					// message is returned without one.
					ed503GateProcessedMessage.MakeSigEnvelope();
				}
				return ed503GateProcessedMessage;
			}
			catch (Exception) when (beltatraCfg.Processing.UseDuplicateCheck) {
				_edRefIdDuplicatesChecker.Unregister(ed503);
				throw;
			}
		}

		private syvelio.Ufebs.ED503 createEd503(string filenameWithExtension) {
			var errorMessages = new List<string>();
			// Path.GetExtension keeps the dot and its case, and the comparison is case-sensitive,
			// so ".ed503" is reported as an error.
			if (Path.GetExtension(filenameWithExtension) != ".ED503") {
				errorMessages.Add(Properties.Resource.gateServiceOfficeSwiftMtFilenameExtension);
			}

			syvelio.Ufebs.ED503 ed503 = null;
			var filenameParts = Path.GetFileNameWithoutExtension(filenameWithExtension).Split('#');
			// Exactly four '#'-separated parts are required. Extension and format errors
			// accumulate so that all of them are reported in one exception.
			if (filenameParts.Length == 4) {
				// fillEd503 returns a partly filled ED503 even when it adds errors, but the check
				// below then throws instead of returning it.
				ed503 = fillEd503(filenameParts, errorMessages);
			}
			else {
				errorMessages.Add(Properties.Resource.gateSwiftMtFileNameSeparators);
			}

			if (errorMessages.Count > 0) {
				var innerExceptionMessage = string.Join("; ", errorMessages.ToArray());
				throw new GateSaxException(
					$"{Properties.Resource.gateSwiftMtIncorrectFilename}: {filenameWithExtension} ({innerExceptionMessage})");
			}

			return ed503;
		}

		private syvelio.Ufebs.ED503 fillEd503(string[] filenameParts, List<string> errorMessages) {
			var ed503 = new syvelio.Ufebs.ED503();

			// The date part must be exactly yyyyMMdd and is rewritten as yyyy-MM-dd for EDDate.
			if (DateTime.TryParseExact(filenameParts[0], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) {
				ed503.EDDate = dt.ToString("yyyy-MM-dd");
			}
			else {
				errorMessages.Add(string.Format(Properties.Resource.gateIsoDateFormat, filenameParts[0]));
			}

			if (filenameParts[1].Length != 11) {
				errorMessages.Add(Properties.Resource.gateIsoUcSenderlength);
			}
			else {
				ed503.SenderSWIFTBIC = filenameParts[1].ToUpper();
			}

			if (filenameParts[2].Length != 11) {
				errorMessages.Add(Properties.Resource.gateIsoUcRecipientlength);
			}
			else {
				ed503.ReceiverSWIFTBIC = filenameParts[2].ToUpper();
			}

			// The number must parse as a long and fall within the EdNoRange bounds for
			// SequenceType.ED501. The original string is kept, so any leading zeros remain in
			// EDNo.
			if (!long.TryParse(filenameParts[3], out var ednoveal) || ednoveal < EdNoRange.GetMin(SequenceType.ED501) || ednoveal > EdNoRange.GetMax(SequenceType.ED501)) {
				errorMessages.Add(Properties.Resource.gateIsoMessageNumber);
			}
			else {
				ed503.EDNo = filenameParts[3];
			}

			// IsNotice is only set when notifications are enabled; otherwise it keeps whatever
			// value a new ED503 has.
			if (beltatraCfg.Swift.SendNotification) {
				ed503.IsNotice = "1";
			}

			return ed503;
		}

		protected override bool makeSigEnvelope(QueueItem item) {
			// Processing runs inside the processing-state area, and the result of process, which
			// can be null, becomes the item's processed message.
			return doProcessingStateArea(() => {
				if (!openMessageSource(item.Message)) {
					return false;
				}

				item.Message.MoveToErrorStgIfError = true;
				enter(item.Message);

				return processGateMessage(
					item.Message,
					() => {
						CheckMessageMaxSize(item);

						item.ProcessedMessage = process(item.Message);
					});
			});
		}
		protected override void StoreMessage(RegistratorQueueItem queueItem) {
			// The as-cast yields null for other message types, in which case no EdRefId is
			// unregistered and no out-message is raised.
			var clientProcessedMessage = queueItem.ProcessedMessage as ClientProcessedMessage;
			try {
				queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);
				// Удаление входных файлов в зависимости от настроек контроля дублирования
				queueItem.SourceMessage.ClearSources(true);
				Remove(queueItem.SourceMessage);
			}
			finally {
				// Unregistering happens in finally, so the EdRefId is released whether or not
				// saving and source removal succeeded.
				if (beltatraCfg.Processing.UseDuplicateCheck) {
					if (clientProcessedMessage?.ProcessingData?.EdRefId != null) {
						_edRefIdDuplicatesChecker.Unregister(clientProcessedMessage.ProcessingData.EdRefId);
					}
				}
			}

			// This step is reached only if saving did not throw. In Gateway mode with an output
			// path, the stored message is marked Delivered and then passed on through
			// InvokeOnOutMessage.
			if (beltatraCfg.Mode == WorkMode.Gateway) {
				if (!string.IsNullOrEmpty(_outPath) && clientProcessedMessage != null) {
					clientProcessedMessage.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.Delivered);
					InvokeOnOutMessage(clientProcessedMessage.ProcessingData);
				}
			}
		}

		#endregion private members
	}
}
