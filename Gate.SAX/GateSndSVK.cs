namespace beltatra.Gate.SAX
{
	using System;
	using obveza.Logs;
	using System.IO;
	using obveza.Ufebs;
	using obveza.Transport;
	using obveza.Ufebs.Envelope;
	using obveza.Transport.SvkMqInteraction;
	using beltatra.Gate.MessageRegistrar;
	using beltatra.Stg;
	using beltatra.Cfg.ConfigMappers;

	using syvelio.Ufebs;

	/// <summary>
	/// Шлюз отправки в СВК.
	/// </summary>
	public class GateSndSVK : GateBase
	{
		#region Закрытые переменные
		///<summary>Параметры конверта исходящих сообщений в СВК.</summary>
		private EnvelopeConfig _envelopeParameters;
		///<summary>очередь (поток) обработки отправки.</summary>
		private GateThread _sender;
		///<summary>Объект, конвертирующий в отдельные сообщения в СВК</summary>
		private ASvkMessageSender _sourceOut;

		///<summary>Число итераций до следующего опроса.</summary>
		private int _remainingTimes;
		///<summary>Состояние отправленного документа</summary>
		private DocState _state;
		/// <summary>
		/// Флаг наличия поналоженных на папку с ответами файлов.
		/// Изначально устанавливается таким образом, чтобы при старте приложения обработать папку с ответами.
		/// </summary>
		private bool _insertedDataExist = true;
		#endregion

		#region Открытые свойства, конструкторы
		/// <summary>
		/// Конструктор шлюза.
		/// </summary>
		public GateSndSVK()
			:base(beltatra.Gate.SAX.Properties.Resource.gateLogSendingToSVK, GateComponentType.Send)
		{
			Status  = new GateSndSvkComponentStatus();
		}
		#endregion

		#region Открытые методы
		/// <summary>
		/// Выполняет начальную инициализацию шлюза, вызывается при старте приложения.
		/// </summary>
		/// <returns>true - если инициализация прошла удачно.</returns>
		public override bool initialize()
		{
			_envelopeParameters = new EnvelopeConfig
			{
				From = beltatraCfg.Envelope.From,
				To = beltatraCfg.Envelope.To,
				Priority = beltatraCfg.Envelope.Priority,
				UseAckRequest = beltatraCfg.Envelope.UseAckRequest
			};

			try
			{
				// создаем отправщик сообщений
				if (beltatraCfg.Transport.Protocol == Protocol.http )
				{
					// An empty HTTP address stops initialization with error code 1 instead of
					// creating a sender without a target.
					if (string.IsNullOrEmpty(beltatraCfg.GatePrm.SvkParameters.httpAdrTo()))
					{
						string msg = beltatra.Gate.SAX.Properties.Resource.gateLogServEnvHasNoRcvAddrError;
						printLog(LogMsgTypes.Error, msg);
						return setError(1, msg);
					}

					_sourceOut = beltatra.Transport.MessageSourceCreator.CreateSender("SVK_HTTP",
						beltatraCfg.GatePrm.SvkParameters.httpAdrTo(),
						beltatraCfg.GatePrm);
					
					printLog(LogMsgTypes.Info, beltatra.Gate.SAX.Properties.Resource.gateLogSVKServerHTTP, beltatraCfg.GatePrm.SvkParameters.httpAdrTo());
				}
				else
				{
					_sourceOut = beltatra.Transport.MessageSourceCreator.CreateSender("SVK_MQ",
						beltatraCfg.GatePrm.SvkParameters.mqAdrTo(),
						beltatraCfg.GatePrm);
					
					printLog(LogMsgTypes.Info, beltatra.Gate.SAX.Properties.Resource.gateLogSVKServerHTTPSend, beltatraCfg.GatePrm.SvkParameters.mqAdrTo());
				}
				return true;
			}
			catch (Exception e)
			{
				// The full exception goes to the log, while only its message is kept as the error
				// text.
				printLog(LogMsgTypes.Error, e.ToString());
				ErrorText = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Проверяем, разрешен ли запуск шлюза.
		/// </summary>
		/// <returns></returns>
		public override bool IsStartEnabled()
		{
			return beltatraCfg.Transport.UseSvkSnd;
		}

		/// <summary>
		/// Событие регистратора на вставку файла в папку.
		/// </summary>
		internal void onInsert()
		{
			_insertedDataExist = true;
			// Zeroing the counter ends the current wait after the running 1 s step, so newly
			// inserted files are picked up without waiting for the full interval.
			_remainingTimes = 0;
		}

		/// <summary>
		/// Запускает рабочий процесс обработки данных, вызывается в момент запуска регистратора.
		/// </summary>
		/// <returns></returns>
		public override RegistrarStatus start()
		{
			var inserted = new Action(onInsert);
			// The handler is subscribed before the thread starts, so inserts made during startup
			// are not missed; _insertedDataExist starts true for the same reason.
			BeltatraStg.Storages.Send.OnInserted += inserted;

			printLog(LogMsgTypes.Info, beltatra.Gate.SAX.Properties.Resource.gateLogThreadStarting);
			_sender = new GateThread(process, GateName);
			return RegistrarStatus.Started;
		}

		/// <summary>
		/// Останавливает работу шлюза, вызывается в момент остановки регистратора.
		/// </summary>
		public override void done()
		{
			_sourceOut?.Close();

			// The transport is closed before the thread is stopped, with up to 3000 ms to finish;
			// a send still in progress can fail and leave its packet in SendError for the next
			// start.
			_sender?.stop(3000);
			base.done();
		}
		#endregion

		#region Закрытые методы
		/// <summary>
		/// Выбирает пакеты с ошибками отправки и упакованные пакеты и отправляет их в СВК.
		/// </summary>
		protected void process()
		{
			do
			{
				string[] keys = default(string[]);
				bool error = false;
				try
				{
					// ищем пакеты с ошибками отправки
					keys = BeltatraStg.GateStorages.Send.FindSendErrors();
					foreach (var key in keys)
					{
						if (!processRecord(key))
						{
							error = true;
						}
					}

					// The flag is cleared before the search, so an insert that arrives while
					// packets are being sent sets it again and triggers another pass.
					if (_insertedDataExist)
					{
						_insertedDataExist = false;
						printLog(LogMsgTypes.Debug, beltatra.Gate.SAX.Properties.Resource.gateLogSendingToSVKStarted);
						// ищем запакованные пакеты для отправки в свк
						keys = BeltatraStg.GateStorages.Send.FindTransmitted();
						foreach (var key in keys)
						{
							if (!processRecord(key))
							{
								error = true;
							}
						}
						printLog(LogMsgTypes.Debug, beltatra.Gate.SAX.Properties.Resource.gateLogSendingToSVKFinished);
					}
				}
				catch (Exception e)
				{
					printLog(LogMsgTypes.Error, e.ToString());
					Status.setError(e.Message);
					error = true;
				}

				// Если данных нет или есть ошибки ожидаем определенное время или пока не завершится поток
				if ((keys == null || keys.Length == 0) || error)
				{
					// RefreshIntervalSend counts whole seconds: each pass of the inner loop waits
					// 10 × 100 ms, so a value of 30 gives about 30 s of idle time. The short steps
					// let a stop request end the wait within about 100 ms.
					_remainingTimes = Convert.ToInt32(beltatraCfg.Transport.RefreshIntervalSend);
					do
					{
						for (int i = 0; i < 10; i++)
						{
							System.Threading.Tasks.Task.Delay(100).Wait();
							if (_sender.Terminating)
							{
								break;
							}
						}
						_remainingTimes--;
					} while ((!_sender.Terminating && (_remainingTimes > 0)));
				}
			} while (!_sender.Terminating);
		}

		/// <summary>
		/// Работаем с отдельным входящим пакетом. 
		/// 1. Выбираем входящий пакет. 
		/// 2. Пакуем его в запроса.
		/// 3. Отправляем его по транспорту
		/// 4. Сохраняем статус отправки.
		/// </summary>
		/// <param name="key">Ключ входящего пакета.</param>
		/// <returns></returns>
		private bool processRecord(String key)
		{
			// если прервали работу
			if (_sender.Terminating)
			{
				// A stop request skips the remaining keys and returns true, so an interrupted
				// batch is not counted as an error.
				return true;
			}

			// выбираем пакет
			byte[] payload;
			StorageAttributes atr;
			bool go = BeltatraStg.GateStorages.Send.Select(key, out payload, out atr);
			if (atr != null)
			{
				// Enter is called whenever attributes exist, so every exit below that has
				// attributes must reach leave to keep the pair balanced.
				Enter(atr.FileName, payload.Length);
			}
			// если данные не получены
			if (!go || (atr == null) || (payload.Length == 0))
			{
				printLog(LogMsgTypes.Error, beltatra.Gate.SAX.Properties.Resource.gateLogIDNotFoundError, key);
				// пытаемся сохранить в хранилище статус ошибки отправки
				BeltatraStg.GateStorages.Send.UpdateState(key, DocState.SendError);
				if (atr != null)
				{
					leave(atr.FileName, false);
				}
				return false;
			}
			// распаковываем вложение на компоненты СВК
			try
			{
			using (MemoryStream prims = new MemoryStream(payload))
			{
				// распаковываем конверт на получателей
				SoapEnvelope senv = new SoapEnvelope();
				senv.Read(prims);

				if (senv.MessageInfo13 != null)
				{
					// The send time is stamped at the moment of each attempt, so a retried packet
					// carries the time of its latest send, not the first one.
					senv.MessageInfo13.SendTime = DateTime.UtcNow.ToString(Formats.timeFormatSOAP);
				}

				using (var buf = new MemoryStream())
				{
					senv.Save(buf);

					AOutcomingMessage outMessage;
					// The INFO format wraps the data in the envelope configured at initialization;
					// any other marker sends the saved envelope as it is.
					if (beltatraCfg.GatePrm.SvkParameters.FormatMarker == "INFO")
						outMessage = new InfoToSvkMessage(_envelopeParameters);
					else
						outMessage = new OutcomingMessage();

					outMessage.DataInFile = false;
					outMessage.Data = buf.ToArray();
					outMessage.Filename = atr.FileName;
					outMessage.Format = beltatraCfg.GatePrm.SvkParameters.FormatMarker;
					ASendResult result = _sourceOut.Put(outMessage);
					// A processed result with a message still counts as sent; the message is only
					// logged as a warning.
					if (result.Processed)
					{
						if (!string.IsNullOrEmpty(result.Msg))
						{
							printLog(LogMsgTypes.Warning, result.Msg);
						}
						else
						{
							printLogFileName(LogMsgTypes.Info, atr.FileName, string.Format(beltatra.Gate.SAX.Properties.Resource.gateLogMessSentInfo, key, atr.FileName, _sourceOut.UriSource));
						}
						// переводим в следующий статус
						_state = DocState.SendOk;
					}
					else
					{
						Status.setError(result.Msg);
						UpdateStatus(UpdateStatusReason.SendToSVK);
						if (!string.IsNullOrEmpty(result.Msg))
						{
							printLog(LogMsgTypes.Error, result.Msg);
						}

						_state = DocState.SendError;
					}
				}
			}
			}
			catch (Exception e)
			{
				printLog(LogMsgTypes.Error, e.ToString());
				Status.setError(e.Message);
				_state = DocState.SendError;
			}

			// _state is a field kept between calls; each branch above sets it before this point,
			// so the value always belongs to the current packet.
			leave(atr.FileName, _state != DocState.SendError);

			// ставим статус, что отправлено в СВК
			BeltatraStg.GateStorages.Send.UpdateState(key, _state);
			// ставим статус в форму
			InputStatesController.UpdateInputEdState(new EDRefID { EDAuthor = atr.EDAuthor, EDDate = atr.EDDate, EDNo = atr.EDNo }, _state);

			// Returning false marks the cycle as failed, so process waits for the full interval
			// before retrying.
			return _state == DocState.SendOk;
		}
		#endregion
	}
}
