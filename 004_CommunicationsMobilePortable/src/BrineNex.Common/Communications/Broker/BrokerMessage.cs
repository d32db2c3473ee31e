namespace BrineNex.Common.Communications.Broker
{
    /// <summary>
    /// The base of the messages exchanged with a gateway through the broker; MyApplication registers
    /// every subclass by its simple name for the broker connection to know them.
    /// </summary>
    public abstract class BrokerMessage
    {
    }
}
