/*
 * Shows a one-button message dialog. Create checks the context and message, builds the dialog and
 * lets it be cancelled by the back key or by a touch outside it. When the dialog is shown,
 * OnCreate inflates the layout, fills in the message, makes the Yes button dismiss the dialog and
 * applies the shared fonts. The constructor is private, so Create is the only way to build one.
 */
namespace QuanoLin.Mobile.Infrastructure
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using UtilsLite.Diagnostics;

    internal class ConfirmBoxDialog : AlertDialog
    {
        private readonly string m_message;

        private ConfirmBoxDialog(Context context, string message) 
            : base(context)
        {
            Check.That<PreCondition>().WithId("710201001307").IsNotNull(context);
            Check.That<PreCondition>().WithId("710201001308").IsNotNullOrEmpty(message);

            m_message = message;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ConfirmBoxLayout);

            // The message is kept in a field and applied here because the views exist only after
            // SetContentView.
            FindViewById<TextView>(Resource.Id.Text).Text = m_message;
            FindViewById<Button>(Resource.Id.Yes).Click += (sender, args) =>
            {
                Dismiss();
            };

            // These calls go through the static FontManager.Current, so it must already hold a
            // manager when the dialog is shown.
            FontManager.Current.SetTypeface(FindViewById<TextView>(Resource.Id.Text));
            FontManager.Current.SetTypeface(FindViewById<TextView>(Resource.Id.Title));
            FontManager.Current.SetTypeface(FindViewById<Button>(Resource.Id.Yes));
        }

        internal static ConfirmBoxDialog Create(Context context, string message)
        {
            Check.That<PreCondition>().WithId("710201001309").IsNotNull(context);
            Check.That<PreCondition>().WithId("710201001310").IsNotNullOrEmpty(message);

            var dialog = new ConfirmBoxDialog(context, message);
            dialog.SetCancelable(true);
            dialog.SetCanceledOnTouchOutside(true);
            return dialog;
        }
    }
}
