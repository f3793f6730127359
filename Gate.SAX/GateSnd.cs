/*
 * Takes outgoing messages registered from the send exchange folder, builds a transport envelope
 * for each, then writes it to the outgoing folder and the Send storage. GateSndInputRegistrator
 * runs two tasks over one shared ConcurrentQueue. One task processes Registered items in parallel
 * through GateSnd.Process and marks them Processed. The other stores only the queue head through
 * GateSnd.Store and dequeues it on success, so messages are stored in the order they were queued.
 * initialize must pass its configuration checks before the registrator starts, and done cancels
 * the shared token that ends store retries and pauses.
 */
using System;
using System.Text;
using System.IO;
using obveza.Ufebs;
using obveza.Logs;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using obveza.Tools.Extensions;
using obveza.Tools.Package;
using obveza.Sign;
using beltatra.Cfg;
using EnumTypes = beltatra.Cfg.EnumTypes;
using obveza.Tools;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.SectionMappers;
using beltatra.Cfg.Helpers;
using beltatra.Common;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Stg;
using beltatra.Gate.MessageRegistrar;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using beltatra.Common.Tools;
using obveza.Ufebs.Envelope;

namespace beltatra.Gate.SAX
{
    public class GateSnd : ParallelMessageProcessor, ISendGateMessageProcessor
	{
		/// <summary>
		/// Cancelled only in done; it is handed to the registrator in initialize and checked by the
		/// retry loop in store and the pause in TryMoveMessage.
		/// </summary>
		protected readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

		private readonly GateSndInputRegistrator _inputRegistrator;
		public GateInputRegistrator InputRegistrator => _inputRegistrator;

		//параметры "записи в пап(ы) исх. сообщений отправителя"
		private readonly int _storePauseDuration = Convert.ToInt16(beltatraCfg.Transport.PauseBetweenFailureSend) * 10; // пауза из конфига (сек) в шагах по 100 мс
		/// <summary>
		/// Writes into _outPath; used only by TryMoveMessage, once per write attempt.
		/// </summary>
		private MessageFileWriter _outputWriter;


		/// <summary>
		/// The registrator receives this instance so that its tasks call back into Process and
		/// Store.
		/// </summary>
		public GateSnd() : base(Properties.Resource.gateSndName, GateComponentType.GateSnd)
		{
			_incDir = Directories.Exchange.Snd;
			_outPath = beltatraCfg.Transport.Out;

			_inputRegistrator = new GateSndInputRegistrator(this);
			_outputWriter = new MessageFileWriter(GateName, _fileEraser, _outPath);
		}

		/// <summary>
		/// Fails through setError when the receiver or sender address is empty, when encryption is
		/// on without an OID, or when sequencing is on without a processing date. Only after all
		/// checks pass does it start the registrator, so no message is taken under an incomplete
		/// configuration.
		/// </summary>
		public override bool initialize()
		{
			// СВОИ ПРОВЕРКИ ВХОДНЫХ АТРИБУТОВ

			string error;

			// ---> Проверка установленного адреса ПОлучателя:   envelope/ToId - обязательный к заполнению
			if (string.IsNullOrEmpty(beltatraCfg.Envelope.To))
			{
				error = Properties.Resource.gateLogServEnvHasNoRcvAddrError;
				printLog(LogMsgTypes.Error, error);
				return setError(1, error); // UFEBS не задает кода для ошибки: "Отсутствуют некоторые обязательные входные параметры"
			}

			// ---> Проверка установленного адреса Отправителя:   envelope/FromId - обязательный к заполнению
			if (string.IsNullOrEmpty(beltatraCfg.Envelope.From))
			{
				error = Properties.Resource.gateLogServEnvHasNoSenderAddrError;
				printLog(LogMsgTypes.Error, error);
				return setError(1, error); // UFEBS не задает кода для ошибки: "Отсутствуют некоторые обязательные входные параметры"
			}


			// ---> установка алгоритма подписи
			// Transport: OID алгоритма подписи
			if (beltatraCfg.Envelope.UseCrypt)
			{
				string oid = beltatraCfg.Signature.CryptOid;
				if (string.IsNullOrEmpty(oid))
				{
					return setError(6);
				}
				// Sets the OID on the shared signing object for the rest of the process;
				// processSigEnvelope still passes CryptOid explicitly to Encode.
				ObvezaSign.Sign.Oid = oid;
			}


			// если не установлен Опер.день, то нельзя сформировать уникальный идентификатор - НЕОБХОДИМО ПРЕРЫВАТЬ РАБОТУ ШЛЮЗА при UseSequence=true
			if (beltatraCfg.Envelope.UseSequence == true && String.IsNullOrEmpty(OperatorConfigMapper.Processing.ProcessingDateAsString) == true)
			{
				error = Properties.Resource.gateLogOperDateWasNotSetError;
				printLog(LogMsgTypes.Error, error);
				return setError(1, error);
			}


			// ---------------   вывод свойств и режима работы:   -------------
			printLog(LogMsgTypes.Message, Properties.Resource.gateInputDir + _incDir);
			// The output line adds an enabled or disabled marker taken from OutEnabled.
			printLog(LogMsgTypes.Message, Properties.Resource.OutputResource + _outPath +
				(beltatraCfg.Transport.OutEnabled ? Properties.Resource.gateDirectoryEnabled : Properties.Resource.gateDirectoryDisabled));
			printLog(LogMsgTypes.Message, Properties.Resource.gateLogSentToSVKStatus + beltatraCfg.Transport.UseSvkSnd.ToString());
			//---------------------------------------------------------------

			_inputRegistrator.start(_cancellationTokenSource.Token);

			// Reached only after the registrator has been started with the token of this instance.
			printLog(LogMsgTypes.Event, "Initialized");
			return true;
		}

		public override bool IsStartEnabled()
		{
			// Returns false only when both writing to the outgoing folder and SVK sending are
			// switched off.
			return beltatraCfg.Transport.OutEnabled || beltatraCfg.Transport.UseSvkSnd;
		}

		public override RegistrarStatus start()
		{
			//5. Начало работы
			printLog(LogMsgTypes.Message, Properties.Resource.gateStarted);
			// Reports Idle because the real work runs in the registrator tasks started by
			// initialize.
			return RegistrarStatus.Idle;
		}

		public override void done()
		{
			// Cancelling first lets the store retry loop and the pause in TryMoveMessage end, so
			// the registrator can stop; the token source is disposed only after both steps.
			using (_cancellationTokenSource)
			{
				_cancellationTokenSource.Cancel();
				_inputRegistrator.stop();
			}
			base.done();
		}

		#region   MessageProcessor realization

		/// <summary>
		/// Completion callback passed to StoreMessageTask: saves to Send storage, closes the source
		/// before deleting it, then marks the input ED as sent.
		/// </summary>
		protected void StoreMessage(RegistratorQueueItem queueItem)
		{
			queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Send); // SaveMessage to appropriate outcome folder
			queueItem.SourceMessage.CloseSource();

			ASourceGateMessage messageDoc = queueItem.SourceMessage;

			var message = messageDoc as SendGateMessage;
			if (message == null)
				return;

			//сообщения "не из хранилища" удаляем из исходной папки
			if (!message.FileInStorage) Remove(message);

			//---------- обновляем состояние отсылаемого сообщения: отправлен
			InputStatesController.UpdateInputEdState(message.IncomeEdRefId, DocState.EdSent);
		}

		/// <summary>
		/// Moves the message to errors and marks its input state ProcessingError; a message that is
		/// not a SendGateMessage passes a null reference id. Returning true makes Process call
		/// leave with false.
		/// </summary>
		protected override bool performErrorExtension(Exception error, ASourceGateMessage message)
		{
			message.putMessageToErr(error);

			//---------- обновляем состояние отсылаемого сообщения: ошибка обработки
			InputStatesController.UpdateInputEdState((message as SendGateMessage)?.IncomeEdRefId, DocState.ProcessingError);

			return true;
		}

		protected override void Remove(ASourceGateMessage sourceMessage)
		{
			// Deletes the source file of the message under this gate's name.
			AFileRegistrator.DeleteSourceFile(sourceMessage, GateName);
		}

		/// <summary>Store - запись в папку исх., используется в очереди!</summary>
		/// <param name="queueItem"></param>
		/// <returns>true - обработка выполнена успешно</returns>
		internal bool Store(RegistratorQueueItem queueItem)
		{
			// Runs store inside doProcessingStateArea; called only from the store task of the
			// registrator.
			return doProcessingStateArea(() => store(queueItem));
		}

		private bool store(RegistratorQueueItem queueItem)
		{
			// Items without a send source or a send processed message (for example one whose
			// processing threw) return true, so storeQueueTop dequeues them.
			if ((!(queueItem.SourceMessage is SendGateMessage)) || (!(queueItem.ProcessedMessage is SendGateProcessedMessage sendProcessedMessage)))
				return true; // skip this message.

			//завершаем формирование сообщения для отправки: добавляем время отправки которое еще не знали на момент преобразования в SendGateProcessedMessage
			sendProcessedMessage.Attributes.SendTime = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

			//если не включена исходящая папка или путь к ней не задан - только сохраняем в хранилище
			if (!beltatraCfg.Transport.OutEnabled || _outPath == null)
			{
				// With the outgoing folder off or unset, the message only goes to storage and is
				// marked sent.
				return StoreMessageTask(queueItem, StoreMessage);
			}

			//повторяем попытки записи до успеха или до остановки
			do
			{
				// Retries without limit; each failure pauses inside TryMoveMessage. The loop ends
				// with false only after cancellation, and storeQueueTop then leaves the item at
				// the queue head.
				if (TryMoveMessage(sendProcessedMessage))
				{
					//только когда сообщение перемещено - можем его перевести в передано и записать счетчики и т.д.
					return StoreMessageTask(queueItem, StoreMessage);
				}
			} while (!_cancellationTokenSource.IsCancellationRequested);

			return false;
		}

		/// <summary>Перемещение сообщения в целевую папку</summary>
		/// <param name="sendProcessedMessage"></param>
		/// <returns>если сообщение перемещено - то true</returns>
		private bool TryMoveMessage(SendGateProcessedMessage sendProcessedMessage)
		{
			// A null SoapEnvelopeData means the envelope was built in a file, so that file is
			// copied under the source name; otherwise the in-memory bytes are written.
			if (sendProcessedMessage.SoapEnvelopeData == null)
			{
				//записываем хранимый в файл объект в исходящую папку
				if (_outputWriter.CopyFile(sendProcessedMessage.StoredInFilename, sendProcessedMessage.SourceFilename))
					return true;
			}
			else
			{
				//записываем объект в исходящую папку
				if (_outputWriter.WriteData(sendProcessedMessage.SoapEnvelopeData, sendProcessedMessage.SourceFilename))
					return true;
			}

			//если файл сохранить не удалось - делаем паузу
			for (int i = 0; i < _storePauseDuration && !_cancellationTokenSource.IsCancellationRequested; i++)
			{
				// _storePauseDuration counts 100 ms steps: PauseBetweenFailureSend of 3 seconds
				// gives 30 steps. Cancellation is checked every step, so done does not wait for
				// the whole pause.
				Thread.Sleep(100);
			}
			//завершаем формирование сообщения для отправки: пишем время отправки
			sendProcessedMessage.Attributes.SendTime = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
			// SendTime is refreshed after the pause so the attribute reflects the latest attempt,
			// not the first.
			return false;
		}

		/// <summary>Process - обработка сообщения, ИСПОЛЬЗУЕТСЯ В ОЧЕРЕДИ !</summary>
		/// <param name="sendGateMessage"></param>
		/// <param name="processedMessage"></param>
		/// <returns>true - обработка выполнена успешно</returns>
		internal bool Process(SendGateMessage sendGateMessage, out SendGateProcessedMessage processedMessage)
		{
			// A local captured by the lambda, because the out parameter cannot be assigned inside
			// it.
			SendGateProcessedMessage innerProcessedMessage = null;

			bool result = doProcessingStateArea(() =>
			{
				// Set before processing so that a failure moves the message to the error storage.
				sendGateMessage.MoveToErrorStgIfError = true;

				enter(sendGateMessage);

				try
				{
					// Any exception, including a forbidden encoding or envelope type, is logged,
					// the source is closed, and performError decides whether leave runs. The
					// lambda itself still reports success, leaving innerProcessedMessage null.
					innerProcessedMessage = (SendGateProcessedMessage) process(sendGateMessage);
				}
				catch (Exception SAXerror)
				{
					notifyError(SAXerror, sendGateMessage.Filename);
					sendGateMessage.CloseSource();

					if (performError(SAXerror, sendGateMessage))
						leave(sendGateMessage, false);
				}

				return true;
			});

			processedMessage = innerProcessedMessage;
			return result;
		}

		protected AProcessedMessage process(GateMessage sourceGateMessage)
		{
			var message = sourceGateMessage as SendGateMessage;
			AProcessedMessage processedMessage;

			// The encoding comes from the message or is detected from the file. Only Windows-1251
			// and UTF-8 are accepted; any other code page throws.
			Encoding encoding = message.Encoding ?? BaseDocInquirer.GetFileEncoding(message.FullFilename);
			if (encoding.CodePage != Encoding.GetEncoding(1251).CodePage && encoding.CodePage != Encoding.UTF8.CodePage)
				throw new GateSaxException(string.Format(Properties.Resource.gateForbiddenEncodingException, message.Filename));

			// выполним формирование Processed - зависит от типа конверта
			switch (message.EnvelopeType)
			{
				// Both envelope types produce a SendGateProcessedMessage whose state and file name
				// are set in the same way.
				case DocTypes.SignEnvelope:
				case DocTypes.SOAPEnvelope:
					var spm = message.EnvelopeType == DocTypes.SignEnvelope
						? processSigEnvelope(message, encoding)
						: processSoapEnvelope(message);

					// The Send storage lists records in Transmitted for GateSndSVK to send.
					spm.Attributes.State = DocState.Transmitted;
					// Keeps the original message file name in the storage attributes.
					spm.Attributes.FileName = message.Filename;
					processedMessage = spm;
					break;
				default:
					// Any other envelope type is rejected; the exception reaches the catch in
					// Process.
					throw new GateSaxException(string.Format(Properties.Resource.gateWrongMessageTypeException, message.Filename));
			}

			return processedMessage;
		}

		/// <summary>Формирование SOAP-конверта из подписанного документа:
		/// объект при необходимости упаковывается и шифруется, затем заворачивается в транспортный конверт</summary>
		/// <param name="sendGateMessage"></param>
		/// <param name="encoding"></param>
		/// <returns>обработанное сообщение с готовым конвертом</returns>
		private SendGateProcessedMessage processSigEnvelope(SendGateMessage sendGateMessage, Encoding encoding)
		{
			// The temporary paths all derive from the message file name in the Tmp folder. The
			// four intermediate files are removed by TempFile on exit. The SOAP result file is
			// not, because the processed message refers to it.
			StorageAttributes messageAttributes = BeltatraStg.GateStorages.Send.CreateAttributes();
			string fileWithSoapWithSignedBody = Path.Combine(Directories.Common.Tmp, sendGateMessage.Filename);
			string fileWithSignedObject = Path.Combine(Directories.Common.Tmp, sendGateMessage.Filename + ".snd.object");
			string fileWithSignedPackedObject = Path.Combine(Directories.Common.Tmp, sendGateMessage.Filename + ".snd.signed");
			string fileWithPackedObject = Path.Combine(Directories.Common.Tmp, sendGateMessage.Filename + ".snd.packed");
			string fileWithEncryptedObject = Path.Combine(Directories.Common.Tmp, sendGateMessage.Filename + ".snd.encrypted");

			using (new TempFile(fileWithSignedObject))
			using (new TempFile(fileWithSignedPackedObject))
			using (new TempFile(fileWithPackedObject))
			using (new TempFile(fileWithEncryptedObject))
			{
				// A null byteObject selects the file route, where every later stage reads and
				// writes temporary files; otherwise packing, encryption and saving stay in memory.
				SigEnvelope sigEnvelope = sendGateMessage.SigEnvelope ?? Utils.ParseSigEnvelopeFile(sendGateMessage.FullFilename, fileWithSignedObject);
				byte[] byteObject = sigEnvelope.byteObject;
				// The object is detached so the envelope does not carry the untransformed body;
				// the transformed bytes are put back before saving.
				sigEnvelope.byteObject = null;
				SoapEnvelope soapEnvelope = new SoapEnvelope(encoding);

				// The header blocks are built before packing and encryption, which change only the
				// body.
				soapEnvelope.MessageInfo13 = CreateMsgInfo13RZN(sendGateMessage);
				soapEnvelope.SequenceInfo13 = CreateSeqInfo13RZN();
				soapEnvelope.DocInfo13 = CreateDocInfo13RZN(sendGateMessage);

				// Packing to a file reads the signed object file and writes the packed file.
				if (beltatraCfg.Envelope.UsePack)
				{
					if (byteObject == null)
						Packman.PackFile(fileWithSignedObject, fileWithPackedObject);
					else
						byteObject = Packman.PackMemory(byteObject);

					printLog(LogMsgTypes.Message, Properties.Resource.gateLogMessagePacked);
				}
				else
					fileWithPackedObject = fileWithSignedObject;

				if (beltatraCfg.Envelope.UseCrypt)
				{
					// Read from config here, the same value initialize required to be non-empty.
					string sCryptOid = beltatraCfg.Signature.CryptOid;

					if (byteObject == null)
						ObvezaSign.Sign.Encode(fileWithPackedObject, fileWithEncryptedObject, sCryptOid);
					else
						byteObject = ObvezaSign.Sign.Encode(byteObject, sCryptOid);
					printLog(LogMsgTypes.Message, Properties.Resource.gateLogMessEncoded, sCryptOid);
				}
				else
					fileWithEncryptedObject = fileWithPackedObject;


				// Storage attributes copy the document type, number, date and author from the
				// message.
				syvelio.Ufebs.DocInfo docInfo = sendGateMessage.DocInfo;
				messageAttributes.DocType = docInfo.docType;
				messageAttributes.EDNo = docInfo.strNumber;
				messageAttributes.EDDate = docInfo.strDate;
				messageAttributes.EDAuthor = docInfo.strAuthor;

				// AppMessageId is stored only when configured; MessageId is always stored.
				if (beltatraCfg.Envelope.UseAppMessageId)
					messageAttributes.AppMessageId = soapEnvelope.MessageInfo13.AppMessageID;

				messageAttributes.MessageId = soapEnvelope.MessageInfo13.MessageID;


				SendGateProcessedMessage sendProcessedMessage;
				if (byteObject == null)
				{
					// The final object file becomes the envelope body stream and is saved into the
					// SOAP file in Tmp, opened exclusively for writing.
					using (FileStream fileWithEncryptedObjectStream =
						new FileStream(fileWithEncryptedObject, FileMode.Open, FileAccess.Read, FileShare.Read))
					using (FileStream fileWithSoapWithSignedBodyStream =
						new FileStream(fileWithSoapWithSignedBody, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						sigEnvelope.Object = fileWithEncryptedObjectStream;
						soapEnvelope.SigEnvelopeBody = sigEnvelope;
						soapEnvelope.Save(fileWithSoapWithSignedBodyStream);
					}

					sendProcessedMessage = new SendGateProcessedMessage(sendGateMessage, messageAttributes, fileWithSoapWithSignedBody, true);
				}
				else
				{
					// The stream is sized to the transformed body; the bytes of the saved envelope
					// become the SoapEnvelopeData of the processed message.
					using (MemoryStream memoryStream = new MemoryStream(byteObject.Length))
					{
						sigEnvelope.byteObject = byteObject;
						soapEnvelope.SigEnvelopeBody = sigEnvelope;
						soapEnvelope.Save(memoryStream);
						sendProcessedMessage = new SendGateProcessedMessage(sendGateMessage, messageAttributes, memoryStream.ToArray());
					}
				}

				printLog(LogMsgTypes.Message, Properties.Resource.CreateSoapEnvelope, sendGateMessage.Filename);
				return sendProcessedMessage;
			}
		}

		/// <summary>Сообщение уже в виде SOAP-конверта</summary>
		/// <param name="sendGateMessage"></param>
		/// <returns>готовый к дальнейшей обработке документ</returns>
		private SendGateProcessedMessage processSoapEnvelope(SendGateMessage sendGateMessage)
		{
			// The helper is taken from the message when present, otherwise built from the message
			// file.
			var soapEnvelopeHelper = sendGateMessage.AgentEnvelopeHelper ??
				new IsolatedUserSoapEnvelopeHelper(new IsolatedUserSoapEnvelopeHelper.IsolatedUserSoapEnvelopeFromUser(sendGateMessage.FullFilename, false));

			var attributes = soapEnvelopeHelper.getPerformedAttributes(sendGateMessage.Filename);

			// The processed message refers to the original file directly, and its attributes come
			// from the existing envelope.
			var saoProcessedMessage = new SendGateProcessedMessage(sendGateMessage, attributes, sendGateMessage.FullFilename, false);
			return saoProcessedMessage;
		}

		#region  обработка выходного формата RZN

		private MessageInfo13 CreateMsgInfo13RZN(SendGateMessage sendGateMessage)
		{
			var msgInfo = new MessageInfo13();

			// The sender comes from the message; the receiver comes from config, which initialize
			// required to be non-empty.
			msgInfo.From = sendGateMessage.From;

			string to = beltatraCfg.Envelope.To;
			ObvezaLog.Print(LogMsgTypes.Event, Properties.Resource.gateLogServEnvHeaderCaption,
				string.Format(Properties.Resource.gateLogMessageReceiverDefined, to));
			msgInfo.To = msgInfo.To_fromString(to);

			msgInfo.MessageType = beltatraCfg.Envelope.MessageType;
			msgInfo.Priority = beltatraCfg.Envelope.Priority;
			if (beltatraCfg.Envelope.UseAppMessageId)
			{
				// AppMessageID is the ED reference id when the id type is OnByEdRefID, otherwise a
				// fresh guid id.
				msgInfo.AppMessageID = (EnvelopeMapper.AppMessageIdType == EnumTypes.IDType.OnByEdRefID)
					? sendGateMessage.GetEdRefID()
					: GetGuidId();
			}

			// MessageID is always a fresh guid id, distinct from AppMessageID.
			msgInfo.MessageID = GetGuidId();

			if (beltatraCfg.Envelope.UseLegacyName)
				msgInfo.LegacyTransportFileName = sendGateMessage.Filename;

			// Creation time is taken in UTC, unlike the local SendTime set in store.
			msgInfo.CreateTime = DateTime.UtcNow.ToString(Formats.timeFormatSOAP);

			msgInfo.AckRequest = beltatraCfg.Envelope.UseAckRequest;
			return msgInfo;
		}

		private SequenceInfo13 CreateSeqInfo13RZN()
		{
			// Stays null when sequencing is off, so the envelope then gets no sequence block.
			SequenceInfo13 seqInfo = null;

			if (beltatraCfg.Envelope.UseSequence)
			{
				seqInfo = new SequenceInfo13();

				// The number is read using the send sequence. Whether it advances here is decided
				// by BeltatraSeq.
				seqInfo.SequenceNumber = (int) BeltatraSeq.GetCurrentNoWithShift(EnumTypes.SequenceType.Send);
				// Paired with the processing date, which initialize ensures is set whenever
				// UseSequence is on.
				seqInfo.SequenceDate = OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString();
			}
			return seqInfo;
		}

		private DocInfo13 CreateDocInfo13RZN(SendGateMessage sendGateMessage)
		{
			// The document type name comes from the numeric type in the document info; number,
			// date and author are copied as strings.
			var docInfo = new DocInfo13 { DocFormat = "1", DocType = BaseDocType.GetDocumentName(sendGateMessage.DocInfo.docType) };

			syvelio.Ufebs.DocInfo docInfo1 = sendGateMessage.DocInfo;

			docInfo.DocNo = docInfo1.strNumber;
			docInfo.DocDate = docInfo1.strDate;
			docInfo.DocAuthor = docInfo1.strAuthor;
			return docInfo;
		}

		// идентификаторы в новом формате шлюза
		private static string GetGuidId()
		{
			var id = Guid.NewGuid();
			// Format "N" gives 32 hex digits with no hyphens, so the id is "guid:" followed by 32
			// characters.
			return "guid:" + id.ToString("N");
		}
		#endregion

		#endregion
	}

	/// <summary>
	/// Feeds the send queue from new messages and from storage, and runs the process and store
	/// tasks against GateSnd.
	/// </summary>
	public class GateSndInputRegistrator : GateInputRegistrator
	{
		private Task _processTask;
		private Task _storeTask;

		/// <summary>
		/// Receives Process and Store calls from both tasks.
		/// </summary>
		private readonly GateSnd _messageProcessor;

		public GateSndInputRegistrator(GateSnd messageProcessor)
		{
			_messageProcessor = messageProcessor;
		}

		protected override void addMessagesFromStorage()
		{
			// Messages left in storage in the Sent state (handed to this gate, not yet sent) are
			// queued again at startup, so that they are sent.
			foreach (string edName in BeltatraStg.GateStorages.Input.FindSent())
			{
				// Each item starts in the Registered state, the default value of ItemState.
				var message = SendGateMessage.create(edName, BeltatraStg.GateStorages.Input);

				_queue.Enqueue(new QueueItem(message));
			}
		}

		protected override RegistratorQueueItem createItem(MessageProcessingData messageData)
		{
			// New messages are created against the Input storage, the same storage the startup
			// scan reads.
			var message = SendGateMessage.create(
				messageData,
				BeltatraStg.GateStorages.Input
				);

			return new QueueItem(message);
		}

		protected override void runTasks()
		{
			// Both tasks share _queue: the process task only marks items, the store task is the
			// only one that dequeues.
			_processTask = Task.Run(() => processQueue(_queue));
			_storeTask = Task.Run(() => storeQueue(_queue));
		}

		protected override void waitTasks()
		{
			// Waits at most 5000 ms for both tasks; on timeout it logs a warning, and exceptions
			// from faulted tasks are logged together with each inner exception.
			const int sleepDurationLimit = 5000;

			try
			{
				if (!Task.WaitAll(new[] { _processTask, _storeTask }, sleepDurationLimit))
				{
					ObvezaLog.Print(LogMsgTypes.Warning, _messageProcessor.GateName, "GateSndInputRegistrator's tasks are not stopped.");
				}
			}
			catch (Exception exception)
			{
				ObvezaLog.Print(LogMsgTypes.Error, _messageProcessor.GateName, "Tasks stop error: " + exception.Message + ", " + exception.StackTrace);
				if (exception.InnerException != null)
				{
					ObvezaLog.Print(LogMsgTypes.Error, _messageProcessor.GateName, "\tinner exception: " + exception.ToString());
				}
				if (exception is AggregateException ae)
				{
					foreach (var e in ae.InnerExceptions)
					{
						ObvezaLog.Print(LogMsgTypes.Error, _messageProcessor.GateName, "\t> " + e.ToString());
					}
				}
			}
		}

		#region Queue

		private void processQueue(ConcurrentQueue<RegistratorQueueItem> queue)
		{
			// The delay is reset after a productive pass and waited on when idle or after an
			// error, passing the error flag and the cancellation token.
			var delay = new AdaptiveDelay(100, 5);
			while (!_tasksCancellationToken.IsCancellationRequested)
			{
				bool success = processQueueIteration(queue, out bool error);

				if (success)
				{
					delay.Reset();
					// можно сразу начинать выполнять следующую итерацию!
				}
				else
				{
					delay.Wait(error, _tasksCancellationToken);
				}
			}
		}

		//success - можно сразу выполнять следующую итерацию
		//error - делаем паузу
		private bool processQueueIteration(ConcurrentQueue<RegistratorQueueItem> queue, out bool error)
		{
			error = false;
			try
			{
				// An empty queue counts as idle, so the loop waits before polling again.
				if (queue.Count == 0)
					return false;

				bool processed = false;
				// Enumerating a ConcurrentQueue takes a snapshot, so items queued during the pass
				// are handled on the next one. The processed flag is only ever set to true,
				// whichever thread sets it.
				Parallel.ForEach(queue, (queueItem, state) =>
				{
					if (_tasksCancellationToken.IsCancellationRequested)
						state.Break();

					var item = (QueueItem) queueItem;

					// Processed items stay in the queue until stored, so they are skipped here to
					// keep each message processed once.
					if (item.State != ItemState.Registered)
						return;

					if (!(item.SourceMessage is SendGateMessage sendGateMessage)) return;

					// при ошибке обработки сообщение перемещается в errors в GateSnd.Process
					if (_messageProcessor.Process(sendGateMessage, out var processedMessage))
					{
						// ProcessedMessage is assigned before State, because storeQueueTop acts on
						// an item as soon as it sees Processed.
						item.ProcessedMessage = processedMessage;
						item.State = ItemState.Processed;
						processed = true;
					}
				});
				return processed;
			}
			catch (Exception e)
			{
				// A failure anywhere in the pass is logged and reported as an error, which makes
				// the loop wait.
				ObvezaLog.Print(LogMsgTypes.Error, _messageProcessor.GateName, e.Message + ", " + e.StackTrace);
				error = true;
				return false;
			}
		}

		/// <summary>Записываем результаты обработки сообщений в хранилище и в исх. папку</summary>
		/// <param name="queue"></param>
		private void storeQueue(ConcurrentQueue<RegistratorQueueItem> queue)
		{
			ObvezaLog.Print(LogMsgTypes.Event, @"store queue", "task started");
			const int initDelay = 50;
			var delay = new AdaptiveDelay(initDelay, 4);

			while (!_tasksCancellationToken.IsCancellationRequested)
			{
				bool result = storeQueueTop(queue, out bool error);

				if (result)
				{
					delay.Reset();
				}
				else
				{
					// The delay value is logged only when Wait changed it.
					int before = delay.Current;
					delay.Wait(error, _tasksCancellationToken);
					int after = delay.Current;

					if (before != after)
						ObvezaLog.Print(LogMsgTypes.Event, @"store queue", $@"Delay out value: {after}");
				}
			}
		}

		private bool storeQueueTop(ConcurrentQueue<RegistratorQueueItem> queue, out bool error)
		{
			error = false;

			try
			{
				// Only the head is examined: while it is not processed, nothing behind it is
				// stored, which keeps the queue order.
				if ((queue.Count == 0) || (!queue.TryPeek(out RegistratorQueueItem queueItem)))
					return false;

				QueueItem item = (QueueItem) queueItem;
				// The comparison relies on the declared order Registered, Processed, Stored.
				if (item.State < ItemState.Processed)
					return false;

				// On failure the item stays at the head and the loop waits before trying it again.
				if (!_messageProcessor.Store(item))
				{
					error = true;
					return false;
				}

				// Dequeues only after a successful store; this task is the only one that removes
				// items.
				queue.TryDequeue(out queueItem);
				return true;
			}
			catch (Exception e)
			{
				ObvezaLog.Print(LogMsgTypes.Error, _messageProcessor.GateName, e.Message + ", " + e.StackTrace);
				error = true;
				return false;
			}
		}

		private class QueueItem : RegistratorQueueItem
		{
			/// <summary>
			/// Starts as Registered and is moved to Processed by processQueueIteration.
			/// </summary>
			public ItemState State { get; set; }

			public QueueItem(SendGateMessage message) : base(message)
			{
			}
		}

		/// <summary>
		/// Member order matters: storeQueueTop compares states with less-than.
		/// </summary>
		private enum ItemState : byte
		{
			Registered,
			Processed,
			Stored
		}

		#endregion
	}
}
