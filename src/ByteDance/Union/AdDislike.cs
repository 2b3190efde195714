/*
 * Wraps an Android Java ad object so Unity code can open its dislike dialog and register a
 * listener, which is wrapped in a DislikeInteractionCallback before it is passed to Java.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            var callback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
