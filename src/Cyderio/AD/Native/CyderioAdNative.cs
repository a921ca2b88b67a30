/*
 * Wraps an Android native-ad object for Unity code: the constructor takes the current activity,
 * creates the Java object from it and a proxy listener bound to this instance, and calls init with
 * the key and user id. Requesting an ad, reporting a click by app key, showing a message and
 * releasing each forward one Java call, and are skipped when the Java object is absent. Replies
 * travel from Java through the proxy into the explicit callback methods here, which log and raise
 * AdNotFound, OnReceive with the received string, or OnClickResult with a flag.
 */
using System;
using UnityEngine;

namespace Cyderio.AD.Native
{
    public class CyderioAdNative : CyderioAdNativeCallback
    {
        private string pubKey;
        private string userId;

        private AndroidJavaObject androidObject;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event Action AdNotFound = () => { };
        public event Action<string> OnReceive = (a) => { };
        public event Action<bool> OnClickResult = (a) => { };

        public CyderioAdNative(string pubKey, string userId)
        {
            this.pubKey = pubKey;
            this.userId = userId;
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            androidObject = new AndroidJavaObject("com.cyderio.offerwall.unity.CyderioOfferwallUnityAdNative", new object[] { activity, new CyderioAdNativeCallbackListener(this) });
            if (androidObject != null)
            {
                androidObject.Call("init", new object[] { pubKey, userId });
            }
        }

        public void getNative()
        {
            Debug.Log("getNativeAd");
            if (androidObject != null)
            {
                androidObject.Call("getNativeAd");
            }
        }

        public void nativeClick(string appKey)
        {
            Debug.Log("nativeClick : appKey=" + appKey);
            if (androidObject != null)
            {
                androidObject.Call("nativeClick", new object[] { appKey });
            }
        }

        public void releaseNative()
        {
			Debug.Log("releaseNative");
            if (androidObject != null)
            {
                androidObject.Call("release");
            }
        }

        public void showMessage(string message)
        {
			Debug.Log("showMessage");
            if (androidObject != null)
            {
                androidObject.Call("showMessage", new object[] { message });
            }
        }


        void CyderioAdNativeCallback.adNotFound() {
			Debug.Log("CyderioAdNativeCallback.adNotFound");
            AdNotFound();
        }

        void CyderioAdNativeCallback.onReceive(string json) {
			Debug.Log("CyderioAdNativeCallback.onReceive : json=" + json);
            OnReceive(json);
        }

        void CyderioAdNativeCallback.onClickResult(bool result) {
			Debug.Log("CyderioAdNativeCallback.onClickResult : result=" + result);
            OnClickResult(result);
        }
    }
}
