/*
 * Wraps an Android banner object so Unity code can configure, show, hide and release a banner and
 * hear back about it. The constructor takes the current Unity activity, builds the Java banner
 * object from that activity and a proxy listener that points at this instance, then calls its init
 * with the key and user id. Each setter and action forwards one Java call with its argument, and
 * does nothing when the Java object is absent. Results flow from Java into the proxy, then into
 * the explicit callback interface methods here, which raise the public events.
 */
using System;
using UnityEngine;

namespace Cyderio.AD.Banner
{
    public class CyderioAdBanner : CyderioAdBannerCallback
    {
        private string pubKey;
        private string userId;

        private AndroidJavaObject androidObject;

        // BannerListener
        public event Action OnBannerReceive = () => { };
        /// <summary>
        /// Both events start with an empty handler, so raising them never hits a null delegate even
        /// when nobody has subscribed.
        /// </summary>
        public event Action AdNotFound = () => { };

        public CyderioAdBanner(string pubKey, string userId) {
            this.pubKey = pubKey;
            this.userId = userId;
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // The proxy is passed in before init runs, so callbacks fired during or after init
            // already reach this instance.
            androidObject = new AndroidJavaObject("com.cyderio.offerwall.unity.CyderioOfferwallUnityAdBanner", new object[] { activity, new CyderioAdBannerEventCallbackListener(this) });
            if (androidObject != null) {
                androidObject.Call("init", new object[] { pubKey, userId });
            }
        }

        public void setOrientationPortrait(bool portrait) {
            if (androidObject != null) {
                androidObject.Call("setOrientationPortrait", new object[] { portrait });
            }
        }

        public void setOfferwallFullScreen(bool fullscreen) {
            if (androidObject != null) {
                androidObject.Call("setOfferwallFullScreen", new object[] { fullscreen });
            }
        }

        public void setShowPermissionPopup(bool show) {
            if (androidObject != null) {
                androidObject.Call("setShowPermissionPopup", new object[] { show });
            }
        }

        public void setBannerPosition(int position) {
            if (androidObject != null) {
                androidObject.Call("setBannerPosition", new object[] { position });
            }
        }

        public void setBannerHeight(int height) {
            if (androidObject != null) {
                androidObject.Call("setBannerHeight", new object[] { height });
            }
        }

        public void showBanner() {
            if (androidObject != null) {
                androidObject.Call("showBanner");
            }
        }

        public void dismissBanner() {
            if (androidObject != null) {
				Debug.Log("dismissBanner");
                androidObject.Call("dismissBanner");
            }
        }

        public void release() {
            if (androidObject != null) {
                androidObject.Call("release");
            }
        }

        void CyderioAdBannerCallback.adNotFound() {
			Debug.Log("CyderioAdBannerCallback.adNotFound");
            AdNotFound();
        }

        void CyderioAdBannerCallback.onBannerReceive() {
			Debug.Log("CyderioAdBannerCallback.onBannerReceive");
            OnBannerReceive();
        }
    }
}
