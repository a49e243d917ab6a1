namespace PrisaZa.EventBasedCommunication
{
    /// <summary>
    /// Marks a class whose instances can be published through the EventAggregator.
    /// </summary>
    public interface IEventAggregatorItem
    {
    }
}
