using System;
using System.Collections.Generic;

namespace beltatra.Stg
{
	/// <summary>
	/// Хранение информации об изменениях в хранилище.
	/// </summary>
	public class StorageEvents
	{
		/// <summary>
		/// В данной коллекции просто хранятся данные вектора событий.
		/// Данная коллекция не является потокобезопасной. Коду, который использует данную
		/// коллекцию, необходимо самому обеспечивать синхронизацию.
		/// </summary>
		private readonly List<StorageEvent> _events = new List<StorageEvent>();

		/// <summary>
		/// Объект изменения хранилища.
		/// Состоит из идентификатора записи и кода изменения этой записи.
		/// </summary>
		private class StorageEvent
		{
			/// <summary>
			/// Идентификатор записи.
			/// </summary>
			public readonly String Key;

			/// <summary>
			/// Код изменения записи хранилища.
			/// </summary>
			public readonly Char State;

			/// <summary>
			/// Конструктор изменения записи хранилища.
			/// </summary>
			/// <param name="key"> Идентификатор записи.</param>
			/// <param name="state"> Код изменения записи.</param>
			public StorageEvent(String key, Char state)
			{
				Key = key;
				State = state;
			}
		}
		
		/// <summary>
		/// Объект синхронизации операций с вектором событий.
		/// </summary>
		protected Object _eventsLock = new Object();

		/// <summary>
		/// Объект синхронизации числа BeginUpdate и EndUpdate.
		/// </summary>
		protected Object _updateCountLock = new Object();

		/// <summary>
		/// Признак наличия событий по вставке.
		/// </summary>
		protected bool _inserted;

		/// <summary>
		/// Нормирующий счетчик для изолирования входов и выходов BeginUpdate и EndUpdate.
		/// </summary>
		protected int _updateCount = 0;

		/// <summary>
		/// Событие, которое вызывается при измении хранилища.
		/// </summary>
		public event EventHandler<NotifyEventArgs> OnChanged;

		/// <summary>
		/// Событие, которое вызывается при вставке в хранилище.
		/// </summary>
		public event Action OnInserted;

		/// <summary>
		/// Конструктор объекта истории изменения хранилища.
		/// </summary>
		public StorageEvents() { }

		/// <summary>
		/// Увеличить нормирующий счетчик перед обновлением.
		/// </summary>
		public void BeginUpdate()
		{
			// Calls nest: events stay suppressed until every BeginUpdate has a matching EndUpdate.
			lock (_updateCountLock) _updateCount++;
		}

		/// <summary>
		/// Вызывается после синхронизации с хранилищем,
		/// чтобы отбросить ненужные события.
		/// </summary>
		public void EndUpdate()
		{
			lock (_updateCountLock)
			{
				_updateCount--;
				// The closing event is added while the count is already zero, so addEvent does not
				// drop it.
				if (_updateCount == 0)
				{
					AddEndUpdateEvent();
				}

				// The counter is already negative when this throws and is not restored.
				if (_updateCount < 0)
				{
					// код обращения к этому методу сломан
					throw new StorageException(StorageException.ErrorCode.SequenceError);
				}
			}
		}

		/// <summary>
		/// Вставить событие вставки.
		/// </summary>
		/// <param name="key"> Идентификатор записи.</param>
		public void AddInsertEvent(String key)
		{
			addEvent(key, 'c');
			// This flag is set even when addEvent dropped the event during an update, and it is
			// not under either lock.
			_inserted = true;
		}

		/// <summary>
		/// Вставить событие обновления.
		/// </summary>
		/// <param name="key"> Идентификатор записи.</param>
		public void AddUpdateEvent(String key)
		{
			addEvent(key, 'u');
		}

		/// <summary>
		/// Вставить событие удаления.
		/// </summary>
		/// <param name="key"> Идентификатор записи.</param>
		public void AddDeleteEvent(String key)
		{
			addEvent(key, 'd');
		}

		/// <summary>
		/// Добавить событие окончания обновления.
		/// </summary>
		public void AddEndUpdateEvent()
		{
			addEvent("endupdate", 'r');
		}

		/// <summary>
		/// Добавить событие очистки хранилища.
		/// </summary>
		public void AddClearEvent()
		{
			addEvent("clearstorage", 'r');
		}

		/// <summary>
		/// Добавить событие инициализации.
		/// </summary>
		public void AddInitEvent()
		{
			// A null key marks initialization; subscribers receive it as a null entry in the keys
			// array.
			addEvent(null, 'r');
		}

		/// <summary>
		/// Вставить событие в вектор событий.
		/// </summary>
		/// <param name="key"> Идентификатор записи.</param>
		/// <param name="state"> Код состояния записи.</param>
		private void addEvent(String key, Char state)
		{
			lock (_updateCountLock)
			{
				// Events arriving inside an update are dropped, not deferred; the end-of-update
				// event ('r') then stands for all of them.
				if (_updateCount > 0) return;
			}

			lock (_eventsLock) _events.Add(new StorageEvent(key, state));
		}

		/// <summary>
		/// Вызывается для того, чтоб заставить хранилище отправить историю изменений
		/// всем подписанным объектам.
		/// </summary>
		/// <returns> Было ли что-то вызвано или нет.</returns>
		public bool FireEvents()
		{
			if (_inserted)
			{
				// OnInserted fires before the change list is examined, even when no events are
				// pending.
				if (OnInserted != null) OnInserted();
			}

			_inserted = false;
			String[] keys = null;
			Char[] keystates = null;

			lock (_eventsLock)
			{
				if (_events.Count == 0) return false;

				// With no subscribers the pending events are discarded so the list does not grow
				// without bound.
				if (OnChanged == null)
				{
					_events.Clear();
					return false;
				}

				// Snapshot taken under the lock so subscribers run outside it and may add new
				// events without deadlocking.
				keys = new string[_events.Count];
				keystates = new char[_events.Count];

				for (int i = 0; i < _events.Count; i++)
				{
					keys[i] = _events[i].Key;
					keystates[i] = _events[i].State;
				}
				_events.Clear();
			}

			// Keys and state codes line up by index: 'c' insert, 'u' update, 'd' delete, 'r'
			// refresh.
			OnChanged(this, new NotifyEventArgs(keys, keystates));
			return true;
		}
	}
}
