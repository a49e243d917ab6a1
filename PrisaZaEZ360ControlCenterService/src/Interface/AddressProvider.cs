using System.Collections.Generic;
using System.Linq;

namespace PrisaZa.EZ360ControlCenterService.Interface
{
    public class AddressProvider
    {
        private List<string> _serverAddresses;
        private int _currentServerIndex;

        /// <summary>
        /// The caller's list is kept by reference, so SetAddress changes that list too.
        /// </summary>
        public AddressProvider(List<string> addressList)
        {
            _serverAddresses = addressList;
        }

        /// <summary>
        /// Выдает следующий по порядку адрес сервера из списка доступных
        /// </summary>
        public string GetNextServerAddress()
        {
            // The index advances before it is read, so the first call after construction or
            // SetAddresses returns the second entry. An empty list throws.
            _currentServerIndex++;
            if(_currentServerIndex >= _serverAddresses.Count)
            {
                _currentServerIndex = 0;
            }
            return _serverAddresses[_currentServerIndex];
        }
        /// <summary>
        /// Устанавливает/заменяет список доступных адресов
        /// </summary>
        public void SetAddresses(List<string> addressList)
        {
            _currentServerIndex = 0;
            _serverAddresses = addressList;                
        }
        /// <summary>
        /// Выдает текущий адрес сервера
        /// </summary>
        public string GetCurrentAddress()
        {
            return _serverAddresses[_currentServerIndex];
        }
        /// <summary>
        /// Устанавливает заданный адрес как текущий
        /// </summary>
        public void SetAddress(string address)
        {
            _currentServerIndex = 0;
            // An address already in the list is moved to the front rather than duplicated. Either
            // way it becomes the current address at index 0.
            if (_serverAddresses.Any(x => x == address))
            {
                _serverAddresses.Remove(address);
                _serverAddresses.Insert(0, address);
            }
            else 
            {
                _serverAddresses.Insert(0, address);
            }
        }
        /// <summary>
        /// Выдает список адресов в виде одной строки с нумерацией, разделенной пробелами
        /// </summary>
        public override string ToString()
        {
            string addressStr = string.Empty;
            for(int i = 0; i < _serverAddresses.Count; ++i)
            {
                // Each entry ends with a space, so the result has a trailing space. An empty list
                // gives an empty string.
                addressStr += string.Format("{0}. {1} ", (i+1), _serverAddresses[i]);
            }
            return addressStr; 
        }
    }
}
