/*
 * Wraps an Android popup ad object for Unity code. The constructor takes the current activity from
 * Unity, creates the Java object from it and a proxy listener tied to this instance, then calls
 * init with the key and user id. The setters for orientation, full screen and the permission
 * popup, and the open and close triggers, each log and forward one Java call, and do nothing if
 * the Java object is absent. Java reports back through the proxy into the explicit callback
 * methods here, and each of them logs and raises the matching event with the type string it was
 * given.
 */
using System;
using UnityEngine;

namespace Cyderio.AD.Popup
{
    public class CyderioAdPopup : CyderioAdPopupCallback
    {
        private string pubKey;
        private string userId;

        private AndroidJavaObject androidObject;

        /// <summary>
        /// All four events carry the type string from Java and start with an empty handler, so they
        /// can be raised with no subscribers.
        /// </summary>
        public event Action<string> AdNotFound = (a) => { };
        public event Action<string> OnDismiss = (a) => { };
        public event Action<string> RequestClose = (a) => { };
        public event Action<string> JoinCampaign = (a) => { };

        public CyderioAdPopup(string pubKey, string userId)
        {
            this.pubKey = pubKey;
            this.userId = userId;
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            androidObject = new AndroidJavaObject("com.cyderio.offerwall.unity.CyderioOfferwallUnityAdPopup", new object[] { activity, new CyderioAdPopupEventCallbackListener(this) });
            if (androidObject != null)
            {
                androidObject.Call("init", new object[] { pubKey, userId });
            }
        }

        public void setOrientationPortrait(bool portrait)
        {
			Debug.Log("setOrientationPortrait");
            if (androidObject != null)
            {
                androidObject.Call("setOrientationPortrait", new object[] { portrait });
            }
        }

        public void setPopupFullScreen(bool fullscreen)
        {
			Debug.Log("setPopupFullScreen");
            if (androidObject != null)
            {
                androidObject.Call("setPopupFullScreen", new object[] { fullscreen });
            }
        }

        public void setShowPermissionPopup(bool show)
        {
			Debug.Log("setShowPermissionPopup");
            if (androidObject != null)
            {
                androidObject.Call("setShowPermissionPopup", new object[] { show });
            }
        }

        /// <summary>
        /// Opening and closing call the Java methods startOpenAd and startCloseAd, whose names
        /// differ from these C# methods.
        /// </summary>
        public void startOpenPopup()
        {
			Debug.Log("startOpenPopup");
            if (androidObject != null)
            {
                androidObject.Call("startOpenAd");
            }
        }

        public void startClosePopup()
        {
			Debug.Log("startClosePopup");
            if (androidObject != null)
            {
                androidObject.Call("startCloseAd");
            }
        }

        void CyderioAdPopupCallback.adNotFound(string type) {
			Debug.Log("CyderioAdPopupCallback.adNotFound : " + type);
            AdNotFound(type);
        }

        void CyderioAdPopupCallback.onDismiss(string type) {
			Debug.Log("CyderioAdPopupCallback.onDismiss : " + type);
            OnDismiss(type);
        }

        void CyderioAdPopupCallback.requestClose(string type) {
			Debug.Log("CyderioAdPopupCallback.requestClose : " + type);
            RequestClose(type);
        }

        void CyderioAdPopupCallback.joinCampaign(string type) {
			Debug.Log("CyderioAdPopupCallback.joinCampaign : " + type);
            JoinCampaign(type);
        }
    }
}
