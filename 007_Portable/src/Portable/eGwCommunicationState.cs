/*
 * Gateway link state stored as text, with three values plus aliases; Ok is 0 and so the default.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eGwCommunicationState : byte
    {
        Ok,
        ServerError,
        GatewayOffline,
        NONE = Ok,
        ERROR = GatewayOffline,
        ServerConnectedNoDevice = GatewayOffline,
        ServerDisconnected = ServerError
    }
}
