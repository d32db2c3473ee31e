using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Android.App;
using Android.Content;
using QuanoLin.Mobile.Presentation.Styles;
using UtilsLite;
using UtilsLite.Patterns.Mvvm;
using UtilsLite.Wizards;

namespace QuanoLin.Mobile.Infrastructure
{
    public enum eTransition
    {
        SlideinFromRight=1,
        SlideinFromLeft=2
    }


    public interface IActivity {
        IStyleSheet StyleSheet { get; }

        void StartActivityForResult<TActivity>(Action<Result, Intent, Activity> action) where TActivity : Activity;
        void StartActivityForResult(Intent intent, Action<Result, Intent, Activity> action);
    }

    public interface IMessageBox
    {
        void ShowInfo(Context context, string msg, Action onDismiss = null);

        void ShowWarning(Context context, string msg, Action onDismiss = null);

        void ShowError(Context context, string msg, Action onDismiss = null);

        void ShowConfirm(Context context, string msg, Action onConfirm, Action onCancel = null);

        IDisposable ShowWait(Context context, System.Threading.CancellationTokenSource cancellationTokenSource, string msg = null);

        void ShowToast(Context context, string msg, bool longDuration = false);

        void ShowConfirm(Context context, string msg, Action onConfirm, string title, string okText, string cancelText, bool stackButtonsVertically = false);

        void ShowConfirm(Context context, string msg, Action onConfirm, Action onCancel, string title, string okText, string cancelText, bool stackButtonsVertically = false);
    }

    public interface IPageIndicator
    {
        IPageIndicator TurnOnBullet(int index);

        IPageIndicator HideAllBullets();

        IPageIndicator ShowBullets(params int[] indexes);

        IPageIndicator HideBullets(params int[] indexes);
    }

    public interface IFontManager
    {
        void SetTypeface(Android.Widget.TextView textView);
        void SetTypeface(Android.Widget.Button buttonView);
        void SetTypefaceRecursive(Android.Views.View view);
    }

    public enum eBarCommand
    {
        ShowError,
        ReloadPageData,
        GoToHomePage,
        ShowInfo
    }
    public interface IBarManager
    {
        void ShowDefaultBar();
        void ShowSaveCancelBar(string saveText);
    }

    public interface IBarCommandHandler
    {
        /// <summary>
        /// Called when the user requests the execution of a bar command
        /// </summary>
        /// <param name="command">The bar command</param>
        /// <returns>Return true if the bar manager should reset the navigation bar, having executed the requested bar command.
        /// Return false if you want to remain on the current state</returns>
        bool OnCommand(eBarCommand command);
    }

    public interface IFragmentLifecycle
    {
        /// <summary>
        ///  Called when a fragment is stopped
        /// </summary>
        void OnStopFragment();

        /// <summary>
        /// Called when a fragment is started
        /// </summary>
        /// <param name="bundle">The data passed to the fragment</param>
        /// <param name="swipeOccurred">Indicating, whether the startup happens due to a swipe gesture, or a navigation back</param>
        void OnStartFragment(Android.OS.Bundle bundle, bool swipeOccurred);
    }

    public interface IBackPressedHandler
    {
        void HandleBackPressed(CancelEventArgs<Null> args);
    }

    public interface IItemSelectedListener<in TItem>
    {
        void OnItemSelected(object sender, TItem item);
    }

    public interface IPagerActivity
    {
        event EventHandler<EventArgs<Android.Support.V4.App.Fragment>> CurrentPageChanged;

        void NavigateTo<TPage>(Android.OS.Bundle extras = null) where TPage : PageFragmentBase;

        Android.Support.V4.App.Fragment CurrentPage();

        Android.OS.Bundle ExtrasFor(Android.Support.V4.App.Fragment page);

        // Swiping operations can be disabled to implement sequences of forced pages, i.e. wizards
        bool SwipeDisabled { get; set; }

    }

    public interface IX509CertificateValidator {
        bool Validate(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors);
    }
}
