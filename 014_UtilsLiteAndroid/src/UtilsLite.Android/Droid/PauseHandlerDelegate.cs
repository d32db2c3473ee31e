using System;
using System.Collections.Generic;
using Android.OS;

namespace UtilsLite.Droid
{
    /// <summary>
    /// A handler of messages on the UI thread that holds them while its activity or fragment is paused
    /// (between OnPause and OnResume) and handles them, in order, when it resumes; so that no message touches
    /// the views or the fragment transactions of a paused screen.
    /// </summary>
    public class PauseHandlerDelegate
    {
        #region Fields

        private readonly Action<Message> m_processMessage;
        private readonly Func<Message, bool> m_storeMessage;
        private readonly MessageHandler m_handler;
        private readonly Queue<Message> m_pausedMessages = new Queue<Message>();
        private bool m_paused;

        #endregion

        /// <param name="processMessage">handles a message, on the UI thread, while not paused</param>
        /// <param name="storeMessage">whether a message that comes while paused is kept for the resume (null: all are kept)</param>
        public PauseHandlerDelegate(Action<Message> processMessage, Func<Message, bool> storeMessage = null)
        {
            m_processMessage = processMessage;
            m_storeMessage = storeMessage;
            // Bound to the main looper, so messages sent from any thread are handled on the UI
            // thread.
            m_handler = new MessageHandler(this);
        }

        #region Messages

        public Message ObtainMessage()
        {
            return ObtainMessage(0, 0, 0);
        }

        public Message ObtainMessage(int what)
        {
            return ObtainMessage(what, 0, 0);
        }

        public Message ObtainMessage(int what, int arg1, int arg2)
        {
            return m_handler.ObtainMessage(what, arg1, arg2);
        }

        /// <summary>Queues the message for the UI thread.</summary>
        public bool SendMessage(Message message)
        {
            return m_handler.SendMessage(message);
        }

        /// <summary>Queues the message for the UI thread after the delay.</summary>
        public bool SendMessageDelayed(Message message, int delayMillis)
        {
            // The delayed message goes through the posted action rather than the message queue,
            // but still passes the pause check in _HandleMessage.
            return m_handler.PostDelayed(() => m_handler.HandleMessage(message), delayMillis);
        }

        #endregion

        #region Pause and resume (UI thread)

        /// <summary>From OnPause: the messages that come from now on are held.</summary>
        public void Pause()
        {
            m_paused = true;
        }

        /// <summary>From OnResume: handles the held messages, then the new ones as they come.</summary>
        public void Resume()
        {
            m_paused = false;

            // Checked each turn: if a held message pauses the screen again, the rest stay held for
            // the next resume.
            while (!m_paused && m_pausedMessages.Count > 0)
            {
                m_processMessage(m_pausedMessages.Dequeue());
            }
        }

        private void _HandleMessage(Message message)
        {
            if (m_paused)
            {
                // With no filter every message is kept; those the filter rejects are dropped and
                // never handled.
                if (m_storeMessage == null || m_storeMessage(message))
                {
                    // Kept as a copy, because Android recycles a message once its handling
                    // returns.
                    m_pausedMessages.Enqueue(Message.Obtain(message));
                }
                return;
            }

            m_processMessage(message);
        }

        #endregion

        private class MessageHandler : Handler
        {
            private readonly PauseHandlerDelegate m_owner;

            public MessageHandler(PauseHandlerDelegate owner) : base(Looper.MainLooper)
            {
                m_owner = owner;
            }

            public override void HandleMessage(Message message)
            {
                m_owner._HandleMessage(message);
            }
        }
    }
}
