// Stand-in for Android.Views.Animations (Android platform): an animation is only the id of its resource; nothing moves.
using Android.Content;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        internal Animation(int resourceId)
        {
            ResourceId = resourceId;
        }

        internal int ResourceId { get; }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation(Context context, int id)
        {
            return new Animation(id);
        }
    }
}
