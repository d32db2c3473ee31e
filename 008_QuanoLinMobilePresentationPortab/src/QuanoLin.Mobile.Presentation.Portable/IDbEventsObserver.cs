/*
 * Lets a caller start and stop an object's listening to database events.
 */
namespace QuanoLin.Mobile.Presentation
{
    public interface IDbEventsObserver
    {
        void StartListeningDbEvents();

        void StopListeningDbEvents();
    }
}
