using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eGwCommunicationState : byte
    {
        Ok,
        ServerError,
        GatewayOffline
    }
}
