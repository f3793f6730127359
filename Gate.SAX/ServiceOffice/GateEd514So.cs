/*
 * Service-office gate that turns SWIFT MX files into ED514 messages. It takes the date, BICs and
 * number from the '#'-separated file name and requires the BICs to match the MX header. It
 * resolves sender and receiver from configuration and, when duplicate checking is on, guards
 * against repeats both in memory and in input storage. The queue, building and saving processors
 * come from AGateEd514, while the remover is created here. An ED reference registered in process
 * is released either when processing fails or after StoreMessage has run.
 */
namespace beltatra.Gate.SAX.ServiceOffice {
	using System;
	using System.Globalization;
	using System.IO;
	using syvelio.Ufebs;
	using obveza.Ufebs;
	using obveza.Ufebs.Enums;
	using beltatra.Cfg;
	using beltatra.Cfg.ConfigMappers;
	using beltatra.Cfg.EnumTypes;
	using beltatra.Common.Tools;
	using beltatra.Common.Tools.Helpers;
	using beltatra.Gate.MessageRegistrar;
	using beltatra.Gate.ProcessingData;
	using beltatra.Gate.QueueProcessing;
	using beltatra.Gate.SAX.Properties;
	using beltatra.Gate.SAX.SwiftMxProcessing;
	using beltatra.Stg;

	public class GateEd514So : AGateEd514 {
		#region Поля и свойства

		/// <summary>
		/// In-memory set of ED references currently being processed, used only when duplicate
		/// checking is on.
		/// </summary>
		private readonly EdRefIdDuplicatesChecker _edRefIdDuplicatesChecker = new EdRefIdDuplicatesChecker();

		protected override bool IsGateEnabled => beltatraCfg.IsServiceOfficeWorkMode();

		#endregion

		#region Constructors

		public GateEd514So(IMessageRegistrarFactory registrarFactory)
			: base(Resource.serviceOfficeSwiftMxNameEd514, GateComponentType.GT_SERVICEOFFICE_SWFTMX514, registrarFactory,
				beltatraCfg.ServiceOffice.SwiftMx514) {
			// The remover works on the base class's queue, so it sees the same items as the other
			// two processors.
			this._removeItemQueueProcessor = new QueueItemRemover<QueueItem>(this.GateName, this._ed514Queue, new AdaptiveDelay(50, 4));

			this.QueueProcessors = new AQueueProcessor[] { this._makeKaQueueProcessor, this._removeItemQueueProcessor, this._storeQueueProcessor };
		}

		#endregion

		#region Методы

		protected override void registerMessage(GateMessage message) {
			// Blocks registration in 100 ms steps while more than 500 items wait, unless
			// cancellation is requested.
			while (this._ed514Queue.Count > 500 && !this._cancellationTokenSource.IsCancellationRequested) {
				System.Threading.Thread.Sleep(100);
			}
			this._ed514Queue.Enqueue(new QueueItem(message, this._makeKaQueueProcessor));
		}

		protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo) {
			// Incoming files are read as MX messages with an ISO header.
			return new SwiftMxGateMessage(this.GateName, queueFileInfo, hasIsoHeader: true);
		}

		protected override bool makeSigEnvelope(QueueItem item) {
			return this.doProcessingStateArea(() => {
				if (!this.openMessageSource(item.Message)) {
					return false;
				}

				item.Message.MoveToErrorStgIfError = true;

				this.enter(item.Message);

				return this.processGateMessage(item.Message, () => {
					this.CheckMessageMaxSize(item);

					item.ProcessedMessage = this.process(item.Message);
				});
			});
		}

		protected AProcessedMessage process(GateMessage sourceGateMessage) {
			// Returns null for a missing or read-only file when registering from files; any other
			// problem throws GateSaxException.
			if (this.IsFileRegistrar && !File.Exists(sourceGateMessage.FullFilename)) {
				return null;
			}

			if (this.IsFileRegistrar && File.GetAttributes(sourceGateMessage.FullFilename).HasFlag(FileAttributes.ReadOnly)) {
				this.printLogFileName(obveza.Logs.LogMsgTypes.Info, sourceGateMessage.Filename, String.Format(Resource.gateLogReadOnlyFileIsIgnoredWarning, sourceGateMessage.Filename));
				return null;
			}

			if (!AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.DT_514, sourceGateMessage.InputStream.Length)) {
				throw new GateSaxException(String.Format(Resource.gateIncorrectFileSize, sourceGateMessage.Filename, sourceGateMessage.InputStream.Length, beltatraCfg.SwiftMx.Size));
			}

			// The name is validated before createEd514 reads its parts by index.
			this.ValidateSwiftMxFilename(sourceGateMessage.Filename);

			var ed514 = this.createEd514(sourceGateMessage.Filename);
			var swiftMxGateMessage = sourceGateMessage as SwiftMxGateMessage;
			swiftMxGateMessage.FileLength = swiftMxGateMessage.InputStream.Length;
			var swiftMxDocument = this.createSwiftMxDocument(swiftMxGateMessage);

			// fillEd514 upper-cases the name BICs, so the header BICs must also be upper-case to
			// match.
			if (ed514.SenderSWIFTBIC != swiftMxDocument.SwiftMxHeader.BicFiSender) {
				throw new GateSaxException(String.Format(Resource.gateSenderSwiftMxBicNotMatched, swiftMxDocument.SwiftMxHeader.BicFiSender));
			}

			if (ed514.ReceiverSWIFTBIC != swiftMxDocument.SwiftMxHeader.BicFiReceiver) {
				throw new GateSaxException(String.Format(Resource.gateReceiverSwiftMxBicNotMatched, swiftMxDocument.SwiftMxHeader.BicFiReceiver));
			}

			var sender = beltatraCfg.ServiceOfficeClients.GetClientInfoBySwiftBic(swiftMxDocument.SwiftMxHeader.BicFiSender);
			if (sender == null) {
				throw new GateSaxException(Resource.gateIsoUcSenderFind);
			}
			var uis = sender.UIC;

			ed514.EDAuthor = uis ?? string.Empty;

			// Register fails when the same reference is already in progress; this throw sits
			// outside the try, so that registration is not undone.
			if (beltatraCfg.Processing.UseDuplicateCheck) {
				if (!this._edRefIdDuplicatesChecker.Register(ed514)) {
					throw new GateSaxException(Resource.gateDuplicateCheckFailedException + " : " + ed514.EDAuthor + " " + ed514.EDDate + " " + ed514.EDNo);
				}
			}

			try {

				// Also rejects references that are already saved in input storage.
				if (beltatraCfg.Processing.UseDuplicateCheck) {
					if (BeltatraStg.GateStorages.Input.ExistsEdRefId(ed514.EDAuthor, ed514.EDDate, ed514.EDNo)) {
						throw new GateSaxException(Resource.gateDuplicateCheckFailedException + " : " + ed514.EDAuthor + " " + ed514.EDDate + " " + ed514.EDNo);
					}
				}

				var ssobSwiftBic = ServiceOfficeSwiftBic.Instance;
				var ssobUis = getUisForSwitfBic(ssobSwiftBic, swiftMxDocument.SwiftMxHeader.BicFiReceiver);
				if (ssobUis == null) {
					throw new GateSaxException(String.Format(Resource.gateSwiftReceiverSWIFTBICNotFoundException, swiftMxDocument.SwiftMxHeader.BicFiReceiver));
				}

				ed514.ActualReceiver = ssobUis;

				var swiftMxContainer = new SwiftMxContainer(
					swiftMxDocument.SwiftMxHeader.BizMsgIdr,
					swiftMxDocument.SwiftMxHeader.MsgDefIdr,
					swiftMxDocument.Base64Document
				);

				ed514.SwiftMxContainer.Add(swiftMxContainer);
				ed514.SWIFTContainerQuantity = ed514.SwiftMxContainer.Count.ToString();

				var outputMessage = new Ed514GateProcessedMessage(this.GateName, ed514, sender.WorkplaceNumber);

				if (beltatraCfg.Mode == WorkMode.ServiceOffice) {
					outputMessage.MakeSigEnvelope();
				}

				return outputMessage;
			} catch (Exception) when (beltatraCfg.Processing.UseDuplicateCheck) {
				this._edRefIdDuplicatesChecker.Unregister(ed514);
				throw;
			}
		}

		private ED514 createEd514(string filenameWithExtension) {
			var filenameParts = Path.GetFileNameWithoutExtension(filenameWithExtension).Split(new char[] { '#' });
			return this.fillEd514(filenameParts);
		}

		private ED514 fillEd514(string[] filenameParts) {
			var ed514 = new ED514();

			DateTime df;
			// The parse result is ignored; if it fails, df stays default and the date becomes
			// "0001-01-01".
			DateTime.TryParseExact(filenameParts[0], "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out df);
			ed514.EDDate = df.ToString("yyyy-MM-dd");
			ed514.SenderSWIFTBIC = filenameParts[1].ToUpper();
			ed514.ReceiverSWIFTBIC = filenameParts[2].ToUpper();
			ed514.EDNo = filenameParts[3];

			// IsNotice is set only when notifications are on in configuration; otherwise it is
			// left unset.
			if (beltatraCfg.SwiftMx.SendNotification) {
				ed514.IsNotice = "1";
			}
			return ed514;
		}

		protected override void StoreMessage(RegistratorQueueItem queueItem) {
			var outputMessage = queueItem.ProcessedMessage as ClientProcessedMessage;

			try {
				queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);
				queueItem.SourceMessage.ClearSources(true);
				this.Remove(queueItem.SourceMessage);
			} finally {
				// The finally block releases the reference whether or not the save succeeds,
				// ending the in-progress guard started in process.
				if (beltatraCfg.Processing.UseDuplicateCheck) {
					if (outputMessage?.ProcessingData?.EdRefId != null) {
						this._edRefIdDuplicatesChecker.Unregister(outputMessage.ProcessingData.EdRefId);
					}
				}
			}

			// The status update and outgoing notification need service-office mode, a configured
			// output path and a ClientProcessedMessage.
			if (beltatraCfg.Mode == WorkMode.ServiceOffice && !String.IsNullOrEmpty(this._outPath) && outputMessage != null) {
				outputMessage.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.Sended);
				this.InvokeOnOutMessage(outputMessage.ProcessingData);
			}
		}
		#endregion
	}
}
