/*
 * Plain settable state for a main screen: a run-once flag plus the current page's index and name.
 */
namespace QuanoLin.Mobile.Presentation.DroidViewStates
{
    public class MainActivityState
    {
        public bool RunOnce { get; set; }

        public int CurrentPage { get; set; }

        public string CurrentPageName {get; set; }
    }
}
