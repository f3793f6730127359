/*
 * Gate that receives own-format files and moves each one through preprocessing, processing,
 * storing or removal. registerMessage queues every message at the preprocessor, which opens the
 * source, checks its size and builds an ED501 from the filename. processOwnFormat then builds the
 * processed message from that ED501 and clears Ed501. The stage an item is at lives only in its
 * CurrentProcessor, so each processor scans the shared queue for its own items.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Common.Tools;
using beltatra.Common.Tools.Helpers;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX.OwnFormatsProcessing
{
	//Шлюз, обрабатывающий документы собственного формата
	public sealed class GateEd501 : AGateEd501
	{
		/// <summary>
		/// The gate is enabled only in participant work mode.
		/// </summary>
		protected override bool IsGateEnabled { get { return beltatraCfg.IsParticipantWorkMode(); } }

		private readonly AEd501FilenameParserFactory _filenameParserFactory = new Ed501FilenameParserFactory();
		private readonly AQueueProcessor _ownQueuePreprocessor;

		public GateEd501(IMessageRegistrarFactory registrarFactory)
			: base(Resource.gateOwnName, GateComponentType.Receiver, 
				registrarFactory, beltatraCfg.CasTransport, beltatraCfg.Own)
		{
			_ownQueuePreprocessor = new OwnFormatPreprocessor(this, _queue, new AdaptiveDelay(50, 4));
			QueueProcessors = 
				new[] {_ownQueuePreprocessor, _makeKaQueueProcessor, _removeItemQueueProcessor, _storeQueueProcessor};
		}
		
		protected override void registerMessage(GateMessage message)
		{
			// Back-pressure: the caller waits in 100 ms steps while more than 500 items are
			// queued. On cancellation it stops waiting and enqueues anyway.
			while (_queue.Count > 500 && !_cancellationTokenSource.IsCancellationRequested)
				Thread.Sleep(100);
			
			_queue.Enqueue(new Ed501QueueItem(message, _ownQueuePreprocessor));
		}
		
		internal bool preprocessQueueItem(Ed501QueueItem item)
		{
			try
			{
				if (!preprocessOwnFormat(item))
					return false;
				// An item without an ED501 skips processing and goes straight to the store
				// processor.
				item.CurrentProcessor = 
					item.Ed501 == null ? _storeQueueProcessor : _makeKaQueueProcessor;
				return true;
			}
			catch (FileNotFoundException exc)
			{
				// The source file is missing, so the item goes to the remover.
				item.CurrentProcessor = _removeItemQueueProcessor;
				printLog(LogMsgTypes.Error, exc.Message);
				printLog(LogMsgTypes.Debug, exc.ToString());
			}

			return false;
		}
	
		private bool preprocessOwnFormat(Ed501QueueItem item)
		{
			return doProcessingStateArea(() =>
			{
				// If the source cannot be opened, false is returned and the item stays with the
				// preprocessor for another pass.
				if (!openMessageSource(item.Message))
					return false;
				
				item.Message.MoveToErrorStgIfError = true;
				enter(item.Message);

				return processGateMessage(item.Message, () =>
				{
					// The size check runs before the filename is parsed.
					CheckMessageMaxSize(item);

					var ed501 = preprocessOwnFormatMessage(item.Message);
					if (ed501 != null)
						item.Ed501 = ed501;
				});
			});
		}

		/// <summary>
		/// Returns null while the gate is not initialized, which routes the item to storing without
		/// an ED501.
		/// </summary>
		private ED501 preprocessOwnFormatMessage(GateMessage sourceGateMessage)
		{
			// Шлюз собственного формата не построен. Сообщение не может продолжить обработку  
			if (!Status.Inited) return null;
			
			// не раскладывали в шлюзе собственного формата - надо самим раскладывать
			return ProcessFilename(sourceGateMessage.Filename);
		}

		/// <summary>
		/// The factory picks the parser and its encoding from the filename. Any parser error
		/// throws, even if CreateEd501 ran. Errors "x" and "y" produce a message ending in "'name'
		/// - x; y".
		/// </summary>
		private ED501 ProcessFilename(string filename)
		{
			var errorMessages = new List<string>();
			ED501 ed501 = null;
			AEd501FilenameParser parser;
			string encoding;

			parser = _filenameParserFactory.CreateFilenameParser(filename, out encoding);

			if (parser.ParseFilename(filename, encoding))
				ed501 = parser.CreateEd501();
			
			if (parser.ErrorMessages.Count != 0)
				errorMessages.AddRange(parser.ErrorMessages);

			if (errorMessages.Count > 0)
			{
				var errorMessage = string.Join("; ", errorMessages.ToArray());
				throw new GateSaxException(Resource.gateOwnIncorrectFilename + " '" + 
				                           filename + "' - " + errorMessage);
			}

			return ed501;
		}

		/// <summary>
		/// Passes an empty workplace number. On success, Ed501 is cleared and replaced by the
		/// processed message.
		/// </summary>
		internal override bool processOwnFormat(Ed501QueueItem item)
		{
			return doProcessingStateArea(() =>
			{
				item.Message.MoveToErrorStgIfError = true;

				return processGateMessage(item.Message, () =>
				{
					var processedMessage = 
						processOwnFormatMessage(item.Message, item.Message.Filename, item.Ed501, string.Empty);
					
					if (processedMessage != null)
					{
						item.Ed501 = null;
						item.ProcessedMessage = processedMessage;
					}
				});
			});
		}
	}
}
