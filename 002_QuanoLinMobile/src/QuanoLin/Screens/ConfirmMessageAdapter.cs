/*
 * Binds a confirmation message to an Android context so callers can later show it through the
 * injected message box, passing their confirm and cancel callbacks along.
 */
using System;
using UtilsLite.Diagnostics;
using Android.Content;
using UtilsLite.Patterns;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Infrastructure
{
    public class ConfirmMessageAdapter : IConfirmMessage
    {
        private readonly Context m_context;
        private readonly string m_msg;
        private readonly Injectable<IMessageBox> m_messageBox = new Injectable<IMessageBox>();

        public ConfirmMessageAdapter(Context context, string msg)
        {
            // A null context or an empty message fails here at construction, not later in Show.
            Check.That<PreCondition>()
                .WithId("170901100018").IsNotNull(context)
                .WithId("170901100029").IsNotNullOrEmpty(msg);

            m_context = context;
            m_msg = msg;
        }

        public void Show(Action onConfirm, Action onCancel)
        {
            m_messageBox._.ShowConfirm(m_context, m_msg, onConfirm, onCancel);
        }
    }
}
