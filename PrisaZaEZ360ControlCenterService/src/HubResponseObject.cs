/*
 * Reply holding an integer code and a message string.
 */
namespace PrisaZa.EZ360ControlCenterService.DataModel
{
    public class HubResponseObject
    {
        public int Code { get; set; }
        public string Message { get; set; }

        public HubResponseObject()
        { }

        public HubResponseObject(int code, string message)
        {
            Code = code;
            Message = message;
        }

        /// <summary>
        /// The code-only form sets Message to an empty string, whereas the parameterless
        /// constructor leaves it null.
        /// </summary>
        public HubResponseObject(int code) : this(code, string.Empty)
        { }
    }

}
