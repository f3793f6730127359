using System;
using System.Threading;
using System.Threading.Tasks;

namespace beltatra.Common.Tools
{
    /// <summary>Класс для адаптивного управления задержками со сбросом до минимального значения, с возможностью отмены по CancellationToken</summary>
    public class AdaptiveDelay
    {
        /// <summary>База для задержки в ms</summary>
        public int BaseDelay { get; }

        /// <summary>Макс. задержка</summary>
        public int MaxDelay { get; }

        private int _currentDelay;

        /// <summary>Возвращает миллисекунды - на сколько нужно спать</summary>
        public int Current => _currentDelay;

        /// <summary>Инициирует задержку в ms, растущую экспоненциально</summary>
        /// <param name="baseDelay">начальная задержка в ms</param>
        /// <param name="maximalGrows">максимальное количество ростов экспоненциальной функции (от 1 до 16; 10 даёт максимальную задержку в 512 раз больше базы)</param>
        public AdaptiveDelay(int baseDelay, int maximalGrows)
        {
            // Base delay is stored as given; a zero base keeps the delay at zero forever, since
            // doubling zero stays zero.
            BaseDelay = baseDelay;
            if (maximalGrows < 1)
            {
                maximalGrows = 1;
            }
            if (maximalGrows > 16)
            {
                maximalGrows = 16;
            }
            // Growth count is clamped to 1..16 and turned into a multiplier: 10 grows gives 1 << 9
            // = 512, so base 100 ms caps at 51200 ms.
            maximalGrows = 1 << (maximalGrows - 1);
            MaxDelay = maximalGrows * BaseDelay;
            Reset();
        }

        /// <summary>
        /// Every non-growing wait and the constructor return the delay to the base value.
        /// </summary>
        public void Reset() => _currentDelay = BaseDelay;

        /// <summary>Выполняет ожидание Task.Delay(_currentDelay)</summary>
        /// <param name="grow">true - увеличить задержку, false - сбросить до базовой</param>
        public void Wait(bool grow)
        {
            adjustDelay(grow);
            Task.Delay(_currentDelay).Wait();
        }

        /// <summary>Выполняет ожидание Task.Delay(_currentDelay) с возможностью отмены</summary>
        /// <param name="grow">true - увеличить задержку, false - сбросить до базовой</param>
        public void Wait(bool grow, CancellationToken cancellationToken)
        {
            adjustDelay(grow);
            try
            {
                // Cancellation only ends the wait early; the exceptions are swallowed so the
                // caller sees a normal return.
                Task.Delay(_currentDelay).Wait(cancellationToken);
            }
            catch (OperationCanceledException) { }
            catch (ThreadAbortException) { }
        }

        private void adjustDelay(bool grow)
        {
            if (grow)
            {
                growDelay();
            }
            else
            {
                Reset();
            }
        }

        private void growDelay()
        {
            // Doubling stops once the cap is reached; when base times multiplier is a power-of-two
            // step, the delay lands exactly on MaxDelay.
            if (_currentDelay < MaxDelay)
            {
				_currentDelay <<= 1;
            }
        }
    }
}
