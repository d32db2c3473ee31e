/*
 * Maps a transition kind to a pair of animation resource ids, with the slide-in animation first
 * and the matching slide-out second. Any kind other than the two slide directions throws
 * ArgumentOutOfRangeException.
 */
using System;
using Android.App;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class TransitionHelper
    {
        public static Tuple<int, int> GetAnimationTuple(eTransition transition)
        {
            switch (transition)
            {
                case eTransition.SlideinFromRight: return new Tuple<int, int>(Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_to_left);
                case eTransition.SlideinFromLeft: return new Tuple<int, int>(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_to_right);
                default: throw new ArgumentOutOfRangeException(nameof(transition));
            }
        }
    }
}
