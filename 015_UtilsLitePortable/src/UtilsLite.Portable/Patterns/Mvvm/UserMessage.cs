namespace UtilsLite.Patterns.Mvvm
{
    /// <summary>
    /// A message that a view model asks its UI to show: as a toast (<see cref="eStyle.Ok"/>, <see cref="eStyle.Error"/>)
    /// or in a dialog with its icon (<see cref="eStyle.Notify"/>, <see cref="eStyle.Info"/>).
    /// </summary>
    public class UserMessage
    {
        #region Inner types

        public enum eIcon
        {
            Info,
            Question,
            Warning,
            Error
        }


        /// <summary>Notify and Info are one style, in a dialog (the screens name it either way).</summary>
        public enum eStyle
        {
            Notify,
            Info = Notify,
            Ok,
            Error
        }

        #endregion


        #region Fields

        private readonly string m_message;
        private eIcon m_icon = eIcon.Info;
        private eStyle m_style = eStyle.Notify;

        #endregion


        #region Life cycle

        public UserMessage(string message)
        {
            m_message = message;
        }

        #endregion


        #region Properties

        public string Message
        {
            get { return m_message; }
        }

        public eIcon Icon
        {
            get { return m_icon; }
        }

        public eStyle Style
        {
            get { return m_style; }
        }

        /// <summary>
        /// True when the message is a short notice that needs no answer (a toast), false when it needs a dialog.
        /// </summary>
        public bool IsToast
        {
            get { return m_style == eStyle.Ok || m_style == eStyle.Error; }
        }

        #endregion


        #region Methods

        public UserMessage WithIcon(eIcon icon)
        {
            m_icon = icon;
            return this;
        }

        public UserMessage WithStyle(eStyle style)
        {
            m_style = style;
            return this;
        }

        #endregion
    }
}
