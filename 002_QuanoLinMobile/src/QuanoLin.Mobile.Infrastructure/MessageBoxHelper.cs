using System;
using Android.Content;
using UtilsLite.Patterns.Mvvm;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class MessageBoxHelper
    {
        /// <summary>
        /// Shows the user message of the view model (as a toast or a message box by its kind) when the property that changed is its
        /// UserMessage; any other property change is ignored
        /// </summary>
        public static void EventuallyShowMessage(this IMessageBox messageBox, Context context, VwModel model, string propertyName)
        {
            if (model is not VwModelWithMessage vwModel || propertyName != vwModel.UserMessage.Name)
            {
                return;
            }

            var userMsg = vwModel.UserMessage.Value;
            if (userMsg is null)
            {
                return;
            }

            if (userMsg.IsToast)
            {
                messageBox.ShowToast(context, userMsg.Message, userMsg.Style == UserMessage.eStyle.Error);
                return;
            }

            switch (userMsg.Icon)
            {
                case UserMessage.eIcon.Info:
                case UserMessage.eIcon.Question:
                    messageBox.ShowInfo(context, userMsg.Message);
                    break;
                case UserMessage.eIcon.Warning:
                    messageBox.ShowWarning(context, userMsg.Message);
                    break;
                case UserMessage.eIcon.Error:
                    messageBox.ShowError(context, userMsg.Message);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
