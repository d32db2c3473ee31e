// Stand-in for Android.Text (Android platform): HTML text (kept as its plain text), input types, and the text events' arguments.
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>The text of the HTML, with line breaks for &lt;br&gt; and &lt;p&gt; and no other markup.</summary>
        public static ISpanned FromHtml(string source)
        {
            var text = Regex.Replace(source ?? "", @"<\s*(br|/p)\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return new Spanned(WebUtility.HtmlDecode(text));
        }

        private sealed class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string m_text;

            public Spanned(string text)
            {
                m_text = text;
            }

            public override string ToString()
            {
                return m_text;
            }
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public string Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(Java.Lang.Object editable)
        {
            Editable = editable;
        }

        public Java.Lang.Object Editable { get; }
    }
}
