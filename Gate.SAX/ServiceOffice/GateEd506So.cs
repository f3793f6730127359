/*
 * Takes incoming files whose names hold five '#'-separated fields, checks the name, extension and
 * size, parses the ISO 20022 content and wraps it in an ED506 that is saved to input storage and,
 * in service-office mode, marked as sent and passed on as an outgoing message. Registered messages
 * go into one concurrent queue shared by three processors, and each item's CurrentProcessor says
 * which of them may handle it. The building processor hands an item to the saver on success, or to
 * the remover when its file has vanished. Registration blocks the caller while more than 500 items
 * wait.
 */
namespace beltatra.Gate.SAX.ServiceOffice {
	using System;
	using System.Collections.Concurrent;
	using System.IO;
	using syvelio.Ufebs;
	using obveza.Tools.Extensions;
	using beltatra.Cfg;
	using beltatra.Cfg.ConfigMappers;
	using beltatra.Cfg.EnumTypes;
	using beltatra.Cfg.Helpers;
	using beltatra.Common.Tools;
	using beltatra.Common.Tools.Helpers;
	using beltatra.Gate.MessageRegistrar;
	using beltatra.Gate.ProcessingData;
	using beltatra.Gate.QueueProcessing;
	using beltatra.Gate.SAX.Properties;
	using beltatra.Stg;


	internal sealed class GateEd506So : FileRegistratorGate {
		#region Поля и свойства

		/// <summary>
		/// Static, so every gate instance passes the same parser to IsoDocument.Parse.
		/// </summary>
		private static readonly Iso20022AttributesParser _isoAttributesParser = new Ed506IsoAttributesParser();

		/// <summary>
		/// The only queue here; all three processors get this same instance, and items stay in it
		/// while CurrentProcessor passes them on.
		/// </summary>
		private readonly ConcurrentQueue<QueueItem> _queue = new ConcurrentQueue<QueueItem>();

		private readonly AQueueProcessor _makeKaQueueProcessor;

		private readonly AQueueProcessor _removeItemQueueProcessor;

		private readonly AQueueProcessor _storeQueueProcessor;

		protected override bool IsGateEnabled => beltatraCfg.IsServiceOfficeWorkMode();

		#endregion

		#region Constructors

		public GateEd506So(IMessageRegistrarFactory registrarFactory)
			: base(Resource.serviceOfficeSwiftMxNameEd506, GateComponentType.GT_SERVICEOFFICE_SWFTMX506, registrarFactory,
				beltatraCfg.CasTransport, beltatraCfg.ServiceOffice.SwiftMx506) {
			this._makeKaQueueProcessor = new Ed506QueueProcessor(this, this._queue, new AdaptiveDelay(100, 5));
			this._removeItemQueueProcessor = new QueueItemRemover<QueueItem>(this.GateName, this._queue, new AdaptiveDelay(50, 4));
			this._storeQueueProcessor = new QueueSaver<QueueItem>(this, this._queue, new AdaptiveDelay(50, 4));
			// Items are routed between these processors by their CurrentProcessor field, not by
			// queue membership.
			this.QueueProcessors = new AQueueProcessor[] { this._makeKaQueueProcessor, this._removeItemQueueProcessor, this._storeQueueProcessor };
		}

		#endregion

		#region Ed506QueueProcessor

		/// <summary>
		/// Builds the ED506 for every queued item assigned to it, then reassigns the item to the
		/// saver or the remover.
		/// </summary>
		protected class Ed506QueueProcessor : AQueueProcessor {
			#region Поля и свойства

			private readonly GateEd506So _gate;

			private readonly ConcurrentQueue<QueueItem> _queue;

			#endregion

			#region Constructors

			public Ed506QueueProcessor(GateEd506So gate, ConcurrentQueue<QueueItem> queue, AdaptiveDelay delay)
				: base(delay) {
				this._gate = gate;
				this._queue = queue;
			}

			#endregion

			#region Методы

			/// <summary>
			/// Обработать одну итерацию.
			/// </summary>
			/// <returns>если нет работы для обработки - false.</returns>
			protected override bool processIteration(out bool error) {
				error = false;
				try {
					// An empty queue means no work and no error, so the caller can wait before the
					// next iteration.
					if (this._queue.Count == 0) {
						return false;
					}

					var hadError = false;
					var processed = false;

					// Enumerating a ConcurrentQueue uses a snapshot, so items enqueued during this
					// loop are picked up on a later iteration.
					System.Threading.Tasks.Parallel.ForEach(this._queue, (item, state) => {
						// Break only keeps later items from starting; the current item still runs
						// through the body below.
						if (this._cancellationToken.IsCancellationRequested) {
							state.Break();
						}

						// Items already handed to the saver or the remover are left to them.
						if (item.CurrentProcessor != this) {
							return;
						}

						try {
							// On success the item goes to the saver; on failure it keeps this
							// processor, so it is tried again on the next iteration.
							if (this._gate.processEd506(item)) {
								item.CurrentProcessor = this._gate._storeQueueProcessor;
							} else {
								// hadError and processed are written from parallel threads, but
								// they only ever go from false to true, so concurrent writes
								// agree.
								hadError = true;
							}
						} catch (FileNotFoundException e) {
							item.CurrentProcessor = this._gate._removeItemQueueProcessor;
							hadError = true;

							this.logException(this._gate.GateName, e);
						}

						// Set even after a failure, so an iteration that touched any item reports
						// that work was done.
						processed = true;
					});

					error = hadError;
					return processed;

				} catch (Exception e) {
					// Any other exception, including one from the parallel loop, is logged and the
					// iteration reports an error with no work done.
					this.logException(this._gate.GateName, e);
				}

				error = true;
				return false;
			}

			#endregion
		}

		#endregion

		#region Методы

		protected override void registerMessage(GateMessage message) {
			// Back-pressure: the registering thread waits in 100 ms steps until the queue holds at
			// most 500 items or cancellation is requested.
			while (this._queue.Count > 500 && !this._cancellationTokenSource.IsCancellationRequested) {
				System.Threading.Thread.Sleep(100);
			}
			// Every new item starts with the building processor.
			this._queue.Enqueue(new QueueItem(message, this._makeKaQueueProcessor));
		}

		public override bool initialize() {
			this.PrintInputSourceParameters();
			return true;
		}

		/// <summary>
		/// The processed message is saved before the source is cleared and removed; the status
		/// update and outgoing notification follow only in service-office mode and only for a
		/// ClientProcessedMessage.
		/// </summary>
		protected override void StoreMessage(RegistratorQueueItem queueItem) {
			queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);

			queueItem.SourceMessage.ClearSources(true);
			this.Remove(queueItem.SourceMessage);

			if (beltatraCfg.Mode == WorkMode.ServiceOffice) {
				var gate506ProcessedMessage = queueItem.ProcessedMessage as ClientProcessedMessage;
				if (gate506ProcessedMessage != null) {
					gate506ProcessedMessage.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.Sended);
					this.InvokeOnOutMessage(gate506ProcessedMessage.ProcessingData);
				}
			}
		}

		/// <summary>
		/// Выполнить фатальную обработку ошибки - не продолжая выполнение завершить работу обработчика полностью.
		/// </summary>
		/// <param name="errorText">The error text.</param>
		/// <param name="exception">The exception.</param>
		protected override void performFatalError(string errorText, Exception exception) {
			this.done();
		}

		/// <summary>
		/// Returns null for a missing or read-only file when registering from files, and throws
		/// GateSaxException for a bad size, name, extension, sender or receiver.
		/// </summary>
		private AProcessedMessage processEd506Message(GateMessage sourceGateMessage) {
			if (this.IsFileRegistrar && !File.Exists(sourceGateMessage.FullFilename)) {
				return null;
			}

			if (this.IsFileRegistrar && File.GetAttributes(sourceGateMessage.FullFilename).HasFlag(FileAttributes.ReadOnly)) {
				this.printLogFileName(obveza.Logs.LogMsgTypes.Info, sourceGateMessage.Filename, String.Format(Resource.gateLogReadOnlyFileIsIgnoredWarning, sourceGateMessage.Filename));
				return null;
			}

			if (!AttachmentHelper.IsAttachmentsSizeCorrect(obveza.Ufebs.Enums.DocTypes.DT_506, sourceGateMessage.InputStream.Length)) {
				throw new GateSaxException(String.Format(Resource.gateIncorrectFileSize, sourceGateMessage.Filename, sourceGateMessage.InputStream.Length, beltatraCfg.Ufebs.Ed506MaxSize));
			}

			// Expected name parts: date as yyyyMMdd, a 15-character field, sender BIC, receiver
			// BIC and message number, e.g. "d#t#s#r#n" gives five parts.
			string[] nameParts = Path.GetFileNameWithoutExtension(sourceGateMessage.FullFilename).Split(new char[] { '#' });

			// Besides returning errors, this rewrites nameParts[0] to the converted date and
			// upper-cases nameParts[2], and those values are used below.
			string error = ValidateNameISOFile(nameParts);

			// The comparison lower-cases the extension first, so ".XML" passes; this message is
			// appended even when name errors were already found.
			if (Path.GetExtension(sourceGateMessage.Filename).ToLower() != ".xml") {
				error = error + Resource.gateIsoFileExtension + "; ";
			}

			ServiceOfficeClientInfo sender = null;
			ItemInfo574 receiver = null;
			// Lookups run only when there are no errors so far, which guarantees five name parts
			// for indexes 2 and 3.
			if (string.IsNullOrEmpty(error)) {
				sender = beltatraCfg.ServiceOfficeClients.GetClientInfoBySwiftBic(nameParts[2]);
				if (sender == null) {
					error = error + Resource.gateIsoUcSenderFind + "; ";
				}

				receiver = ServiceOfficeSwiftBic.Instance.find(nameParts[3]);
				if (receiver == null) {
					error = error + Resource.gateIsoUcRecipientFind + "; ";
				}
			}

			// All collected problems are reported together in one exception.
			if (!string.IsNullOrEmpty(error)) {
				throw new GateSaxException(String.Format(Resource.gateIsoFileError, sourceGateMessage.Filename, error));
			}

			var isoFile = IsoDocument.Parse(_isoAttributesParser, sourceGateMessage.InputStream);

			//Заполняем ED506
			var ed506 = new ED506() {
				EDDate = nameParts[0],
				EDAuthor = sender?.UIC ?? string.Empty,
				ActualReceiver = receiver?.UIS ?? string.Empty,
				EDNo = nameParts[4],
				ReceiverSWIFTBIC = nameParts[3],
				SenderSWIFTBIC = nameParts[2],
			};

			// The container is emptied before the single ISO container is added, so the quantity
			// is always "1".
			ed506.ISOContainer.Clear();
			IsoContainer ISOCont = new IsoContainer(isoFile.terminalSessionNum, isoFile.formatType, isoFile.docISO);
			ed506.ISOContainer.Add(ISOCont);
			ed506.ISOContainerQuantity = ed506.ISOContainer.Count.ToString();

			// File name is author_date_number.506; sender is non-null here, because a missing
			// sender was thrown above.
			var messageData = new MessageProcessingData(ed506.EDAuthor + "_" + ed506.EDDate + "_" + ed506.EDNo + ".506", new DocInfo(ed506),
				obveza.Ufebs.Enums.DocSource.UFEBS, sender.WorkplaceNumber);

			var processedMessage = new ClientProcessedMessage(sourceGateMessage.GateName, ed506, messageData);

			if (beltatraCfg.Mode == WorkMode.ServiceOffice) {
				processedMessage.MakeSigEnvelope();
			}

			return processedMessage;
		}

		/// <summary>
		/// Returns null when every check passes, otherwise messages each ending in "; "; a wrong
		/// part count returns at once so no index goes out of range.
		/// </summary>
		private string ValidateNameISOFile(string[] arrSt) {
			string error = null;

			if (arrSt.Length != 5) {
				return Resource.gateIsoFileNameSeparators + "; ";
			}

			DateTime tmpDate;
			if (!DateTime.TryParseExact(arrSt[0], "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out tmpDate)) {
				error = error + string.Format(Resource.gateIsoDateFormat, arrSt[0]) + "; ";
			} else {
				arrSt[0] = tmpDate.ToGostDateString();
			}

			// The second part is only length-checked and is not used later in this method chain.
			if (arrSt[1].Length != 15) {
				error = error + Resource.gateIsoType + "; ";
			}

			// BIC parts must be 8 to 11 characters; only the sender is upper-cased here.
			if (arrSt[2].Length < 8 || arrSt[2].Length > 11) {
				error = error + Resource.gateIsoUcSenderlength + "; ";
			} else {
				arrSt[2] = arrSt[2].ToUpper();
			}

			if (arrSt[3].Length < 8 || arrSt[3].Length > 11) {
				error = error + Resource.gateIsoUcRecipientlength + "; ";
			}

			// A non-numeric number part makes Convert.ToInt64 throw instead of adding to the error
			// text.
			if (Convert.ToInt64(arrSt[4]) < EdNoRange.GetMin(SequenceType.EUIDST)
				|| Convert.ToInt64(arrSt[4]) > EdNoRange.GetMax(SequenceType.EUIDST)) {
				error = error + Resource.gateIsoMessageNumber + "; ";
			}

			return error;
		}

		/// <summary>
		/// Процесс обработки данных из очереди файлов, привязанных к данному обработчику.
		/// </summary>
		/// <returns>Возвращает 'успешно обработано?'.</returns>
		private bool processEd506(QueueItem item) {
			// Returns false without building anything when the message source cannot be opened.
			return this.doProcessingStateArea(() => {
				if (!this.openMessageSource((StoredSourceMessage)item.Message)) {
					return false;
				}

				// Set before building, so a failure while processing moves the file to error
				// storage.
				item.Message.MoveToErrorStgIfError = true;

				this.enter(item.Message);

				return this.processGateMessage(item.Message, () => {
					// The size check runs before the ED506 is built.
					this.CheckMessageMaxSize(item);

					item.ProcessedMessage = this.processEd506Message(item.Message);
				});
			});
		}
		#endregion
	}
}
