/*
 * Turns calls from the Java popup listener interface into C# calls: the base constructor binds
 * this proxy to that interface by name, so Java's adNotFound, onDismiss, requestClose and
 * joinCampaign reach the same-named methods below. Each one logs the type string and forwards it
 * to the stored callback, and ignores the call if none was supplied. The callback is set once in
 * the internal constructor and never replaced.
 */
using UnityEngine;

namespace Cyderio.AD.Popup
{
    class CyderioAdPopupEventCallbackListener : AndroidJavaProxy
    {
        private CyderioAdPopupCallback listener;

        public const string CYDERIO_AD_POPUP_CALLBACK_NAME = "com.cyderio.offerwall.utils.loader.CyderioAdPopupListener";

        internal CyderioAdPopupEventCallbackListener(CyderioAdPopupCallback listener) : base(CYDERIO_AD_POPUP_CALLBACK_NAME)
        {
            this.listener = listener;
        }

        void adNotFound(string type)
        {
            Debug.Log("adNotFound : type=" + type);
            if (listener != null)
            {
                listener.adNotFound(type);
            }
        }

        void onDismiss(string type)
        {
            Debug.Log("onDismiss : type=" + type);
            if (listener != null)
            {
                listener.onDismiss(type);
            }
        }

        void requestClose(string type)
        {
            Debug.Log("requestClose : type=" + type);
            if (listener != null)
            {
                listener.requestClose(type);
            }
        }

        void joinCampaign(string type)
        {
            Debug.Log("joinCampaign : type=" + type);
            if (listener != null)
            {
                listener.joinCampaign(type);
            }
        }
    }
}
