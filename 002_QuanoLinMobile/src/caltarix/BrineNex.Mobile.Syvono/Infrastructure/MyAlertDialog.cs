/*
 * Two-button confirmation dialog built from the myAlertDialog layout: the yes button raises
 * OkClick and then dismisses, and the no button only dismisses. One constructor takes just a
 * message and leaves the title and button labels from the layout. The other also sets the title,
 * both labels and optional vertical stacking. Both constructors are private, so instances come
 * from the matching Create method, which also sets how the dialog may be closed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;


namespace QuanoLin.Mobile.Infrastructure
{
    internal class MyAlertDialog : AlertDialog
    {
        private readonly string m_message;
        private readonly string m_title;
        private readonly string m_okText; //esstentially replaces yes button text
        private readonly string m_cancelText; //esstentially replaces no button text


        /// <summary>
        /// When true, OnCreate turns the main layout vertical and stretches both buttons to full
        /// width.
        /// </summary>
        private readonly bool m_stackButtonsVertically;



        /// <summary>
        /// Raised before Dismiss with the yes button as sender, so subscribers run before any
        /// DismissEvent handler. CustomMessageBox depends on this order to tell confirmation from
        /// cancellation.
        /// </summary>
        public event EventHandler OkClick;

        private MyAlertDialog(Context context, string message)
            : base(context)
        {
            Check.That<PreCondition>().WithId("710201001331").IsNotNull(context);
            Check.That<PreCondition>().WithId("710201001332").IsNotNullOrEmpty(message);
            // The title and texts stay null here, so OnCreate leaves the layout's own values.
            m_message = message;            
        }

        private MyAlertDialog(Context context, string title, string message, string okText, string cancelText, bool stackButtonsVertically = false)
            : base(context)
        {
            Check.That<PreCondition>().WithId("150921131020").IsNotNull(context).WithId("150921131026").IsNotNullOrEmpty(message)
                .WithId("150921131048").IsNotNullOrEmpty(title).WithId("150921131112").IsNotNullOrEmpty(okText).WithId("150921131204").IsNotNullOrEmpty(cancelText);
            
            m_title = title;
            m_message = message;
            m_okText = okText;
            m_cancelText = cancelText;
            m_stackButtonsVertically = stackButtonsVertically;
        }


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.myAlertDialog);

            var messageTextView = FindViewById<TextView>(Resource.Id.tvMessage);
            var noButton = FindViewById<Button>(Resource.Id.btNo);
            var yesButton = FindViewById<Button>(Resource.Id.btYes);
            var tvTitle = FindViewById<TextView>(Resource.Id.tvAlert);

            messageTextView.Text = m_message;
            // Each override is applied only when non-empty, so the message-only dialog keeps the
            // layout's title and button labels.
            if (!m_title.IsNullOrEmpty())
                tvTitle.Text = m_title;
            if (!m_okText.IsNullOrEmpty())
                yesButton.Text = m_okText;
            if (!m_cancelText.IsNullOrEmpty())
                noButton.Text = m_cancelText;

            noButton.Click += delegate
            {
                Dismiss();             
            };

            // OkClick first, then Dismiss; swapping them would let dismissal handlers run before
            // the confirm handler.
            yesButton.Click += (o, e) =>
            {
                var evt = OkClick;
                evt?.Invoke(o, e);
                Dismiss();
            };

            if (m_stackButtonsVertically)
            {
                FindViewById<LinearLayout>(Resource.Id.ll_main).Orientation = Orientation.Vertical;
                yesButton.LayoutParameters.Width = ViewGroup.LayoutParams.MatchParent;
                noButton.LayoutParameters.Width = ViewGroup.LayoutParams.MatchParent;
            }
            FontManager.Current.SetTypeface(messageTextView);
            FontManager.Current.SetTypeface(yesButton);
            FontManager.Current.SetTypeface(noButton);
            FontManager.Current.SetTypeface(tvTitle);
        }


        internal static MyAlertDialog Create(Context context, string message)
        {
            Check.That<PreCondition>().WithId("710201001333").IsNotNull(context);
            Check.That<PreCondition>().WithId("710201001334").IsNotNullOrEmpty(message);

            var dialog = new MyAlertDialog(context, message);

            // Same close behaviour as MessageBoxDialog: a touch outside closes the dialog through
            // DismissEvent without raising OkClick.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(true);

            return dialog;
        }


        internal static MyAlertDialog Create(Context context, string title, string message, string okText, string cancelText, bool stackButtonsVertically = false)
        {
            // These checks repeat the constructor's, so a call with an empty title or label fails
            // here, before any dialog is built.
            Check.That<PreCondition>().WithId("150921130645").IsNotNull(context).WithId("150921130638").IsNotNullOrEmpty(title)
                .WithId("150921130708").IsNotNullOrEmpty(message).WithId("150921130744").IsNotNullOrEmpty(okText).WithId("150921130800").IsNotNullOrEmpty(cancelText);

            var dialog = new MyAlertDialog(context, title, message, okText, cancelText, stackButtonsVertically);

            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(true);

            return dialog;
        }
    }
}
