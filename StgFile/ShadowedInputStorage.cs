/*
 * Pairs the master input storage with an input shadow copy. Each state change is applied to the
 * master at once and is then queued as a task on the shadow task broker, which applies it to the
 * shadow later, in order. Lookups by ED reference are answered from the shadow, so they can lag
 * behind changes still waiting in that queue.
 */
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    public class ShadowedInputStorage : ShadowedFileStorage, IInputStorageForGui
    {
        private readonly InputStorageFile _inputStorage;
        private readonly InputShadowStorage _inputShadowStorage;
        public IInputStorageAdapterForGates InputStorage
        {
            get { return _inputStorage; }
        }

        public ShadowedInputStorage(InputStorageFile storage) : base(storage)
        {
            _inputStorage = storage;
            // Uses the event broker from the base class, so the shadow's events are fired by that
            // broker's thread.
            _inputShadowStorage = new InputShadowStorage(storage.Description, _shadowStorageEventBroker);
        }

        protected override void CreateShadowStorage()
        {
            _shadowStorage = _inputShadowStorage;
        }

        public bool ExistsEdRefId(string edAuthor, string edDate, string edNo)
        {
            return _inputShadowStorage.ExistsEdRefId(edAuthor, edDate, edNo);
        }

        public void UpdateState(string recordId, DocState state, string response)
        {
            _inputStorage.UpdateState(recordId, state, response);

            var t = new System.Threading.Tasks.Task( () =>
            {
                _inputShadowStorage.UpdateState(recordId, state, response);
            });
            _shadowStorageTaskBroker.DoChangingTask(t);
        }

        public void UpdateStateForced(string recordId, DocState state)
        {
            _inputStorage.UpdateStateForced(recordId, state);

            var t = new System.Threading.Tasks.Task(() =>
            {
                _inputShadowStorage.UpdateStateForced(recordId, state);
            });
            _shadowStorageTaskBroker.DoChangingTask(t);
        }

        /// <summary>
        /// Gates get a shadow-aware adapter over this wrapper instead of the bare master storage.
        /// </summary>
        internal override IStorageAdapterForGates CreateStorageForGates()
        {
            return new ShadowedInputStorageForGates( this );
        }
    }
}
