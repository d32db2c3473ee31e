// Stand-in for Android.Widget's text widgets (Android platform): TextView, EditText, Button, and the compound buttons
// CheckBox, RadioButton, ToggleButton, with RadioGroup. Plain objects: their text and checked state, and their events.
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private string m_text = "";
        private Java.Lang.ICharSequence m_formatted;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The text; setting it tells the TextChanged and AfterTextChanged listeners, as Android does.</summary>
        public virtual string Text
        {
            get { return m_text; }
            set
            {
                var text = value ?? "";
                m_formatted = null;
                // Setting equal text returns without telling the listeners; Android's setText
                // tells them again.
                if (text == m_text)
                {
                    return;
                }
                int before = m_text.Length;
                m_text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before, text.Length));
                // Null stands where Android passes the text as an Editable.
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(null));
            }
        }

        /// <summary>The text as set, with its marks (the links of HTML text).</summary>
        public Java.Lang.ICharSequence TextFormatted
        {
            get { return m_formatted ?? new Java.Lang.String(Text); }
            set
            {
                Text = value == null ? "" : value.ToString();
                m_formatted = value;
            }
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public Typeface Typeface { get; private set; }

        public PaintFlags PaintFlags { get; set; }

        public IMovementMethod MovementMethod { get; set; }

        public InputTypes InputType { get; set; }

        public Color CurrentTextColor { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        /// <summary>
        /// Empty, as SetTextSize and SetHeight are below; on Android they change the hint color,
        /// the text size and the height.
        /// </summary>
        public void SetHintTextColor(Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
        }

        public void SetTypeface(Typeface typeface, TypefaceStyle style)
        {
            Typeface = Typeface.Create(typeface, style);
        }

        public void SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
        }

        public void SetHeight(int pixels)
        {
        }

        /// <summary>The keyboard's action key (e.g. Done): tells the EditorAction listeners.</summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(true, actionCode);
            EditorAction?.Invoke(this, args);
            return EditorAction != null && args.Handled;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int SelectionStart { get; private set; }

        /// <summary>
        /// No bounds check here; on Android an index outside the text throws
        /// IndexOutOfBoundsException.
        /// </summary>
        public void SetSelection(int index)
        {
            SelectionStart = index;
        }
    }

    /// <summary>A button: clickable from the start, as its style makes it on Android.</summary>
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }
    }

    public abstract class CompoundButton : Button
    {
        private bool m_checked;
        private bool m_broadcasting;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>Checked; a change tells the CheckedChange listeners, but not again while they run (as Android avoids the recursion).</summary>
        public virtual bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked == value)
                {
                    return;
                }
                m_checked = value;
                OnCheckedChanged();
                if (m_broadcasting)
                {
                    return;
                }
                m_broadcasting = true;
                try
                {
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
                finally
                {
                    m_broadcasting = false;
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        /// <summary>A tap toggles, then tells the click listeners.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal virtual void OnCheckedChanged()
        {
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>A radio button is only checked by a tap, never unchecked.</summary>
        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }

        internal override void OnCheckedChanged()
        {
            var group = Parent as RadioGroup;
            if (Checked && group != null)
            {
                group.OnChildChecked(this);
            }
        }
    }

    public class ToggleButton : CompoundButton
    {
        private string m_textOn = "ON";
        private string m_textOff = "OFF";

        public ToggleButton(Context context) : base(context)
        {
            Text = m_textOff;
        }

        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Text = m_textOff;
        }

        public string TextOn
        {
            get { return m_textOn; }
            set
            {
                m_textOn = value;
                _SyncText();
            }
        }

        public string TextOff
        {
            get { return m_textOff; }
            set
            {
                m_textOff = value;
                _SyncText();
            }
        }

        internal override void OnCheckedChanged()
        {
            _SyncText();
        }

        private void _SyncText()
        {
            Text = Checked ? m_textOn : m_textOff;
        }
    }

    /// <summary>
    /// Orientation starts Horizontal here, inherited from LinearLayout; Android's RadioGroup starts
    /// vertical.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int CheckedRadioButtonId { get; private set; } = -1;

        /// <summary>
        /// Only checks the radio button found under the id; Android's check(-1) clears the
        /// selection instead.
        /// </summary>
        public void Check(int id)
        {
            var button = FindViewById(id) as RadioButton;
            if (button != null)
            {
                button.Checked = true;
            }
        }

        public void ClearCheck()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var button = GetChildAt(i) as RadioButton;
                if (button != null)
                {
                    button.Checked = false;
                }
            }
            CheckedRadioButtonId = -1;
        }

        internal void OnChildChecked(RadioButton checkedButton)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var button = GetChildAt(i) as RadioButton;
                if (button != null && button != checkedButton)
                {
                    button.Checked = false;
                }
            }
            CheckedRadioButtonId = checkedButton.Id;
        }
    }
}
