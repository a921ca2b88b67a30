/*
 * Bridges the Java banner listener interface to C#: the base class receives the Java interface
 * name, so Java calls to adNotFound or onBannerReceive land in the same-named methods here, which
 * log and then forward to the stored callback if one is set.
 */
using UnityEngine;

namespace Cyderio.AD.Banner
{
    class CyderioAdBannerEventCallbackListener : AndroidJavaProxy
    {
        private CyderioAdBannerCallback listener;

        public const string CYDERIO_BANNER_CALLBACK_NAME = "com.cyderio.offerwall.utils.loader.CyderioAdBannerListener";

        internal CyderioAdBannerEventCallbackListener(CyderioAdBannerCallback listener) : base(CYDERIO_BANNER_CALLBACK_NAME)
        {
            this.listener = listener;
        }

        void adNotFound()
        {
            Debug.Log("AdNotFound");
            if (listener != null) {
                listener.adNotFound();
            }
        }

        void onBannerReceive()
        {
            Debug.Log("OnBannerReceive");
            if (listener != null) {
                listener.onBannerReceive();
            }
        }
    }
}
