/*
 * Tracks the state of one gate component. Its counters for incoming, completed and failed messages
 * change only through Interlocked, and it also holds an idle flag, an init flag and the last
 * error. enter counts an incoming message and marks the component busy, and leave marks it idle
 * and counts a success or a failure. The two subclasses change how errors are recorded.
 */
using System.Threading;

namespace beltatra.Gate
{
    public class GateComponentStatus
    {
        public bool Inited { get; protected set; }

        public bool Idle { get; protected set; } = true;

        protected int _incomeCounter;
        protected int _outcomeCounter;
        protected int _badCounter;

        /// <summary>
        /// CompareExchange with 0 and 0 serves as an atomic read: it only writes when the value is
        /// already 0, so the counter never changes.
        /// </summary>
        public int Inc => Interlocked.CompareExchange(ref _incomeCounter, 0, 0);
        public int Out => Interlocked.CompareExchange(ref _outcomeCounter, 0, 0);
        public int Bad => Interlocked.CompareExchange(ref _badCounter, 0, 0);

        public bool Error { get; protected set; }
        public string LastError { get; protected set; }

        public virtual void setError(string error_message)
        {
            Error = true;
            LastError = error_message;
        }

        public virtual void enter()
        {
            Interlocked.Increment(ref _incomeCounter);
            Idle = false;
        }

        public virtual void leave(bool success = true)
        {
            Idle = true;

            if (success)
                Interlocked.Increment(ref _outcomeCounter);
            else
                Interlocked.Increment(ref _badCounter);
        }

        /// <summary>
        /// Only the flag is reset, and LastError keeps its text.
        /// </summary>
        public void clearError()
        {
            Error = false;
        }

        public void start()
        {
            Inited = true;
        }

        public void stop()
        {
            Inited = false;
        }
    }

    /// <summary>
    /// This variant stores the message without setting Error. Instead, Error is set when leave
    /// reports a failure.
    /// </summary>
    public class GateMonComponentStatus : GateComponentStatus
    {
        public override void setError(string error_message)
        {
            LastError = error_message;
        }

        public override void leave(bool success)
        {
            if (success)
            {
                Interlocked.Increment(ref _outcomeCounter);
            }
            else
            {
                Interlocked.Increment(ref _badCounter);
                Error = true;
            }

            Idle = true;
        }
    }

    /// <summary>
    /// This variant keeps the previous LastError when the new message is empty. It also removes one
    /// count from the incoming counter on each call.
    /// </summary>
    public class GateSndSvkComponentStatus : GateComponentStatus
    {
        public override void setError(string error_message)
        {
            Error = true;

            if (!string.IsNullOrEmpty(error_message))
                LastError = error_message;

            Interlocked.Decrement(ref _incomeCounter);
        }
    }
}
