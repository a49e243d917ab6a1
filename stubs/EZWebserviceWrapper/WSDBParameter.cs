// Stand-in for EZWebserviceWrapper.WSDBParameter (cannot be had): one parameter of a WSDB2 call.
using System.Data;

namespace EZWebserviceWrapper
{
    public class WSDBParameter
    {
        public string Name { get; set; }

        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public int Size { get; set; }

        /// <summary>
        /// The DbType name of the value, e.g. "AnsiString" or "string".
        /// </summary>
        public string Type { get; set; }

        public object Value { get; set; }
    }
}
