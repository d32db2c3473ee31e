// Stand-in for Android.Text (Android platform): HTML text (its plain text, with its links), input types, and the text
// events' arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Text.Style;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
    }

    /// <summary>Text with marks on ranges of it (the links of HTML text).</summary>
    public interface ISpanned : Java.Lang.ICharSequence
    {
        /// <summary>The marks of that kind on the range, in the order of the text.</summary>
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
    }

    public static class Html
    {
        /// <summary>
        /// The text of the HTML, with line breaks for &lt;br&gt; and &lt;p&gt; and no other markup; the text of each
        /// &lt;a href&gt; keeps its link (a URLSpan), as Android's.
        /// </summary>
        public static ISpanned FromHtml(string source)
        {
            var html = Regex.Replace(source ?? "", @"<\s*(br|/p)\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            var text = new StringBuilder();
            var spans = new List<Tuple<int, int, Java.Lang.Object>>();
            string href = null;
            int linkStart = 0;
            int at = 0;
            foreach (Match tag in Regex.Matches(html, "<[^>]*>"))
            {
                text.Append(WebUtility.HtmlDecode(html.Substring(at, tag.Index - at)));
                at = tag.Index + tag.Length;
                var open = Regex.Match(tag.Value, @"^<\s*a\s[^>]*href\s*=\s*(?:'([^']*)'|""([^""]*)"")", RegexOptions.IgnoreCase);
                if (open.Success)
                {
                    href = WebUtility.HtmlDecode(open.Groups[1].Success ? open.Groups[1].Value : open.Groups[2].Value);
                    linkStart = text.Length;
                }
                else if (href != null && Regex.IsMatch(tag.Value, @"^<\s*/\s*a\s*>", RegexOptions.IgnoreCase))
                {
                    spans.Add(Tuple.Create(linkStart, text.Length, (Java.Lang.Object)new URLSpan(href)));
                    href = null;
                }
            }
            text.Append(WebUtility.HtmlDecode(html.Substring(at)));
            return new Spanned(text.ToString(), spans);
        }

        private sealed class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string m_text;
            private readonly List<Tuple<int, int, Java.Lang.Object>> m_spans;

            public Spanned(string text, List<Tuple<int, int, Java.Lang.Object>> spans)
            {
                m_text = text;
                m_spans = spans;
            }

            public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type)
            {
                return m_spans.Where(x => x.Item1 <= end && x.Item2 >= start && type.Type.IsInstanceOfType(x.Item3)).Select(x => x.Item3).ToArray();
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
