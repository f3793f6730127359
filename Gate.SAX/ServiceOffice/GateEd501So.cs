/*
 * Gate that turns service office own-format files into ED501 documents while the service office
 * work mode is enabled. Incoming messages are queued with a backpressure wait. processOwnFormat
 * opens each source and parses its filename through a parser chosen by the factory. The resulting
 * ED501, its output filename and the client's workplace number go to the inherited
 * processOwnFormatMessage overload, which produces the atomic message. Any error collected from
 * the filename is raised as a single GateSaxException, which aborts that message's processing.
 */
using System.Collections.Generic;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.OwnFormatsProcessing;
using beltatra.Stg;

namespace beltatra.Gate.SAX.ServiceOffice {
	public sealed class GateEd501So : AGateEd501 {
		#region readonly properties

		/// <summary>
		/// The factory picks the parser for a given filename and also returns the name without its
		/// extension, which the parsers' length checks use.
		/// </summary>
		private readonly AEd501FilenameParserFactory _filenameParserFactory = new Ed501FilenameParserFactory();

		#endregion readonly properties

		#region constructors

		public GateEd501So(IMessageRegistrarFactory registrarFactory) : base(
			Properties.Resource.serviceOfficeOwnName,
			GateComponentType.ServiceOfficeOwn,
			registrarFactory,
			beltatraCfg.CasTransport,
			beltatraCfg.ServiceOffice.Own) {
			QueueProcessors = new AQueueProcessor[] { _makeKaQueueProcessor, _removeItemQueueProcessor, _storeQueueProcessor };
		}

		#endregion constructors

		#region AGateEd501 overrides

		protected override bool IsGateEnabled => beltatraCfg.IsServiceOfficeWorkMode();

		protected override void registerMessage(GateMessage message) {
			#region backlog control

			// The caller is blocked, polling every 100 ms, while more than 500 items are waiting.
			// Once cancellation is requested the loop ends and the message is enqueued regardless
			// of the queue size.
			while (_queue.Count > 500 && !_cancellationTokenSource.IsCancellationRequested) {
				System.Threading.Thread.Sleep(100);
			}

			#endregion backlog control

			_queue.Enqueue(new Ed501QueueItem(message, _makeKaQueueProcessor));
		}

		private syvelio.Ufebs.ED501 ProcessFilename(string filename, out string workplaceNumber) {
			workplaceNumber = null;

			var errorMessages = new List<string>();
			syvelio.Ufebs.ED501 ed501 = null;
			var filenameParser = _filenameParserFactory.CreateFilenameParser(filename, out var fileNameWithoutExtension);
			if (filenameParser.ParseFilename(filename, fileNameWithoutExtension)) {
				ed501 = filenameParser.CreateEd501();
			}

			// Errors from the extension check, the parsing and the directory lookups all land in
			// the same list, so an ED501 whose author or receiver could not be resolved is never
			// returned.
			if (filenameParser.ErrorMessages.Count > 0) {
				errorMessages.AddRange(filenameParser.ErrorMessages);
			}

			if (errorMessages.Count > 0) {
				// All collected errors are joined with "; " into one exception message that also
				// carries the filename.
				var innerExceptionMessage = string.Join("; ", errorMessages.ToArray());
				throw new GateSaxException($"{Properties.Resource.gateOwnIncorrectFilename} '{filename}' - {innerExceptionMessage}");
			}

			// The workplace number is only handed back once no errors were collected.
			workplaceNumber = filenameParser.WorkplaceNumber;

			return ed501;
		}

		internal override bool processOwnFormat(Ed501QueueItem item) {
			if (!openMessageSource(item.Message)) {
				return false;
			}

			item.Message.MoveToErrorStgIfError = true;
			enter(item.Message);

			// The flag is set again inside the processing-state area before the message is
			// handled.
			return doProcessingStateArea(() => {
				item.Message.MoveToErrorStgIfError = true;

				return processGateMessage(
					item.Message,
					() => {
						CheckMessageMaxSize(item);

						var atomicMessage = processOwnFormatMessage(item.Message);
						if (atomicMessage != null) {
							// Создана атомарка, обнулим ДО
							item.Ed501 = null;
							item.ProcessedMessage = atomicMessage;
						}
					});
			});
		}

		#endregion AGateEd501 overrides

		#region private members

		private AProcessedMessage processOwnFormatMessage(GateMessage sourceGateMessage) {
			var ed501 = ProcessFilename(sourceGateMessage.Filename, out var workplaceNumber);
			// The output name has the form EDAuthor_EDDate_EDNo.501, built from the values
			// CreateEd501 filled in.
			var edProcessingOutputFile = ed501.EDAuthor + "_" + ed501.EDDate + "_" + ed501.EDNo + ".501";
			return processOwnFormatMessage(sourceGateMessage, edProcessingOutputFile, ed501, workplaceNumber);
		}

		#endregion private members
	}
}
