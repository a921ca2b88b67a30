/*
 * Receives calls from the Java native-ad listener: the base class is given the Java interface
 * name, so Java's adNotFound, onReceive and onClickResult calls arrive at the same-named methods
 * here. Each one logs its arguments and passes them unchanged to the stored callback, and drops
 * the call when no callback was given.
 */
using UnityEngine;

namespace Cyderio.AD.Native
{
    class CyderioAdNativeCallbackListener : AndroidJavaProxy
    {
        private CyderioAdNativeCallback listener;

        public const string CYDERIO_AD_NATIVE_CALLBACK_NAME = "com.cyderio.offerwall.utils.loader.CyderioAdNativeListener";

        internal CyderioAdNativeCallbackListener(CyderioAdNativeCallback listener) : base(CYDERIO_AD_NATIVE_CALLBACK_NAME)
        {
            this.listener = listener;
        }

        void adNotFound()
        {
			Debug.Log("adNotFound");
            if (listener != null)
            {
                listener.adNotFound();
            }
        }

        void onReceive(string json)
        {
            Debug.Log("onReceive : json=" + json);
            if (listener != null)
            {
                listener.onReceive(json);
            }
        }

        void onClickResult(bool result)
        {
            Debug.Log("onClickResult : result=" + result);
            if (listener != null)
            {
                listener.onClickResult(result);
            }
        }
    }
}
