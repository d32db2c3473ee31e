// Stand-in for Android.Widget's ImageView, ImageButton, ProgressBar and SeekBar (Android platform): they keep what
// they show (an image resource or drawable, a progress) and draw nothing.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            Drawable = new Drawable { ResourceId = resId };
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
        }

        public void SetAlpha(int alpha)
        {
            // This sets the whole view's Alpha, while Android's ImageView.SetAlpha(int) changes
            // only the image's alpha, as SetImageAlpha does.
            Alpha = alpha / 255f;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        private int m_progress;

        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Lowering Max leaves a larger Progress unchanged here, whereas Android cuts the progress
        /// down to the new maximum.
        /// </summary>
        public int Max { get; set; } = 100;

        public virtual int Progress
        {
            get { return m_progress; }
            set { m_progress = Math.Max(0, Math.Min(Max, value)); }
        }
    }

    public class SeekBar : ProgressBar
    {
        private IOnSeekBarChangeListener m_listener;

        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The progress; a change tells the listener (fromUser false, as when set by code).</summary>
        public override int Progress
        {
            get { return base.Progress; }
            set
            {
                int old = base.Progress;
                base.Progress = value;
                if (old != base.Progress)
                {
                    m_listener?.OnProgressChanged(this, base.Progress, false);
                }
            }
        }

        public void SetOnSeekBarChangeListener(IOnSeekBarChangeListener listener)
        {
            m_listener = listener;
        }

        public interface IOnSeekBarChangeListener
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }
    }
}
