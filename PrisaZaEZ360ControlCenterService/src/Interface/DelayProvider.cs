using System;

namespace PrisaZa.EZ360ControlCenterService.Interface
{
    public class DelayProvider
    {
        private int _manualReconnectTime;
        public int BaseDelay { get; }

        public DelayProvider(int baseDelay)
        {
            BaseDelay = baseDelay;
        }

        /// <summary>
        /// Вычисляет следующий по порядку интервал задержки перед повторной попыткой подключения
        /// </summary>
        /// <returns>Интервал задержки в миллисекундах</returns>
        public int GetDelay()
        {
            int reconnectTime = _manualReconnectTime;
            // Zero means no manual delay is pending. A set delay is used for one call and then
            // cleared.
            if (reconnectTime == 0)
            {
                // Next(1, 10) returns 1 to 9, and the division is integer. With BaseDelay 10 the
                // result is 10000/9+1000 = 2111 up to 11000 ms.
                reconnectTime = BaseDelay * 1000 / new Random().Next(1, 10) + 1000;
            }
            else
            {
                _manualReconnectTime = 0;
            }
            return reconnectTime;
        }
        /// <summary>
        /// Устанавливает следующий по порядку интервал задержки перед повторной попыткой подключения
        /// </summary>
        public void SetNextDelay(int delay)
        {
            _manualReconnectTime = delay;
        }
    }
}
