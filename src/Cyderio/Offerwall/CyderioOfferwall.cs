/*
 * Bridges a Java offerwall object into Unity C#. The constructor reads the current activity from
 * UnityPlayer, builds the Java object with a proxy listener that points back at this wrapper, and
 * calls init with the key and user id. The setters, startOfferwall and releaseOfferwall forward to
 * Java methods by name, and skip the call if the object is null. Java events reach
 * CyderioOfferwallEventCallbackListener, which calls the explicit interface methods here, and
 * these log and then raise the public C# events.
 */
namespace Cyderio.Offerwall
{
	using UnityEngine;
	using System;
	
	public class CyderioOfferwall : CyderioOfferwallCallback {
		
		private string pubKey;
		private string userId;
		
		private AndroidJavaObject androidObject;
		
		/// <summary>
		/// Each event starts with an empty handler, so raising it never hits a null delegate, even
		/// before anyone subscribes or after all subscribers leave.
		/// </summary>
		public event Action OnOfferwallLoadComplete = ()=>{};
		public event Action OnOfferwallLoadError = ()=>{};
		public event Action OnOfferwallClosed = ()=>{};

		public CyderioOfferwall(string pubKey, string userId){
			this.pubKey = pubKey;
			this.userId = userId;

			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			// The Java constructor is matched by its arguments, the activity and then the proxy;
			// the proxy holds this wrapper, so Java callbacks come back into it.
			this.androidObject = new AndroidJavaObject("com.cyderio.offerwall.unity.CyderioOfferwallUnity",unityActivity,new CyderioOfferwallEventCallbackListener(this)); 
			
			if(this.androidObject != null){
				this.androidObject.Call("init",pubKey,userId);
			}
		}
		
		public void setOrientationPortrait(bool portrait){
			if(this.androidObject != null){
				this.androidObject.Call("setOrientationPortrait",portrait);
			}
		}
		
		public void setOfferwallType(int type){
			if(this.androidObject != null){
				this.androidObject.Call("setOfferwallType",type);
			}
		}
		public void setContactPositionTop(bool positionTop){
			if(this.androidObject != null){
				this.androidObject.Call("setContactPositionTop",positionTop);
			}
		}
		public void setOfferwallFullScreen(bool fullscreen){
			if(this.androidObject != null){
				this.androidObject.Call("setOfferwallFullScreen",fullscreen);
			}
		}
		public void setShowPermissionPopup(bool show){
			if(this.androidObject != null){
				this.androidObject.Call("setShowPermissionPopup",show);
			}
		}
		
		public void startOfferwall(){
			if(this.androidObject != null){
				this.androidObject.Call("startOfferwall");
			}
		}
		
		/// <summary>
		/// Calls the Java "release" method; the sample calls this from OnDestroy so the Java side
		/// is let go when the scene ends.
		/// </summary>
		public void releaseOfferwall(){
			if(this.androidObject != null){
				this.androidObject.Call("release");
			}
		}
		
		#region Implement CyderioOfferwallCallback

		/// <summary>
		/// The explicit implementation keeps the callbacks off the public surface; only code
		/// holding the interface, such as the proxy, can call them.
		/// </summary>
		void CyderioOfferwallCallback.onOfferwallLoadComplete(){
			Debug.Log("CyderioOfferwallCallback.onOfferwallLoadComplete");
			this.OnOfferwallLoadComplete();
		}
		void CyderioOfferwallCallback.onOfferwallLoadError(){
			Debug.Log("CyderioOfferwallCallback.onOfferwallLoadError");
			this.OnOfferwallLoadError();
		}
		void CyderioOfferwallCallback.onOfferwallClosed(){
			Debug.Log("CyderioOfferwallCallback.onOfferwallClosed");
			this.OnOfferwallClosed();
		}
		#endregion
	}
	
	/// <summary>
	/// Unity maps calls on the Java interface named in the constant to the private methods below by
	/// name, so each method name must match its Java method exactly.
	/// </summary>
	class CyderioOfferwallEventCallbackListener : AndroidJavaProxy{
		public const string CYDERIO_OFFERWALL_CALLBACK_NAME = "com.cyderio.offerwall.unity.CyderioOfferwallUnityListener";
		private CyderioOfferwallCallback listener;
		internal CyderioOfferwallEventCallbackListener (CyderioOfferwallCallback listener) : base( CYDERIO_OFFERWALL_CALLBACK_NAME ) { 
			this.listener = listener;
		}
		
		void onOfferwallLoadComplete(){
			Debug.Log("onOfferwallLoadComplete");
			// A null listener makes the callback only log.
			if(listener != null) {
				listener.onOfferwallLoadComplete();
			}
		}
		void onOfferwallLoadError(){
			Debug.Log("onOfferwallLoadError");
			if(listener != null) {
				listener.onOfferwallLoadError();
			}
		}
		
		void onOfferwallClosed(){
			Debug.Log("onOfferwallClosed");
			if(listener != null) {
				listener.onOfferwallClosed();
			}
		}
		
	}
}
