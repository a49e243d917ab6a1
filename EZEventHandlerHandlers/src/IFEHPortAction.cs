/*
 * Contract for handlers that process a PortMessage and signal completion, optionally with a
 * string.
 */
namespace EZEventHandler.Handlers
{
    public interface IFEHPortAction
    {
        PortMessage message { get; set; }

        event EndEventHandler OnEndOfHandling;
        event EndEventWithParamHandler OnEndWithParmOfHandling;
        void ProcessMessage();

    }
}
