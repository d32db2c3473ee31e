// Stand-in for Android.Text.Method (Android platform): the movement method that makes links in a TextView tappable.
namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        private static readonly LinkMovementMethod ms_instance = new LinkMovementMethod();

        public static IMovementMethod Instance
        {
            get { return ms_instance; }
        }
    }
}
