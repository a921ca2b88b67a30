/*
 * Same bridge pattern for a user's point balance. The constructor creates the Java point object
 * with a proxy listener and calls init. getPoint and usePoint send requests, and their results
 * come back later through CyderioPointEventCallbackListener into the explicit interface methods.
 * Each of these logs, raises the matching public event, and then asks the Java object to show a
 * message.
 */
namespace Cyderio.Point
{
	using System;
	using UnityEngine;

	public class CyderioPoint : CyderioPointCallback{
		private string pubKey;
		private string userId;
		
		private AndroidJavaObject androidObject;
		
		/// <summary>
		/// The empty initial handlers keep each raise from failing when nothing is subscribed.
		/// </summary>
		public event Action<int> OnReceviePoint = (point)=> {};
		public event Action<string> OnErrorReceivePoint = (message)=> {};
		public event Action<int> OnResultPoint = (point)=> {};
		public event Action<string> OnErrorResultPoint = (message)=> {};
		
		public CyderioPoint(string pubKey, string userId){
			this.pubKey = pubKey;
			this.userId = userId;

			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			this.androidObject = new AndroidJavaObject("com.cyderio.offerwall.unity.CyderioOfferwallUnityPoint",unityActivity,new CyderioPointEventCallbackListener(this)); 
			
			if(this.androidObject != null){
				this.androidObject.Call("init",pubKey,userId);
			}
		}
		
		/// <summary>
		/// Assumes the constructor set androidObject; there is no null check, and the balance
		/// arrives later through onReceivePoint or onErrorReceivePoint.
		/// </summary>
		public void getPoint(){
			Debug.Log("call getPoint");
			this.androidObject.Call("getPoint");
		}
		
		/// <summary>
		/// The result arrives later through onResultPoint or onErrorResultPoint, not as a return
		/// value.
		/// </summary>
		public void usePoint(int point){
			Debug.Log("call usePoint");
			this.androidObject.Call("usePoint",point);
		}
		
		#region Implement CyderioPointCallback

		void CyderioPointCallback.onReceivePoint(int point){
			Debug.Log("CyderioPointCallback.onReceivePoint : " + point);
			this.OnReceviePoint(point);
			// Shows a Korean balance text after the C# subscribers run; a point of 250 gives "나의
			// 포인트 : 250P".
			this.androidObject.Call("showMessage", "나의 포인트 : " + point + "P");
		}
		void CyderioPointCallback.onErrorReceivePoint(string message){
			Debug.Log("CyderioPointCallback.onErrorReceivePoint : " + message);
			this.OnErrorReceivePoint(message);
			// Error messages from Java are shown as they are, with no prefix.
			this.androidObject.Call("showMessage", message);
		}
		
		void CyderioPointCallback.onResultPoint(int point){
			Debug.Log("CyderioPointCallback.onResultPoint : " + point);
			this.OnResultPoint(point);
			// Same as above, but labelled as the balance after the deduction; 240 gives "차감 후 나의
			// 포인트 : 240P".
			this.androidObject.Call("showMessage", "차감 후 나의 포인트 : " + point + "P");
		}
		void CyderioPointCallback.onErrorResultPoint(string message){
			Debug.Log("CyderioPointCallback.onErrorResultPoint : " + message);
			this.OnErrorResultPoint(message);
			this.androidObject.Call("showMessage", message);
		}
		#endregion

	}

	class CyderioPointEventCallbackListener : AndroidJavaProxy{
		/// <summary>
		/// This listener interface sits in a different Java package from the offerwall listener,
		/// and the name must match it exactly for Unity to build the proxy.
		/// </summary>
		public const string CYDERIO_OFFERWALL_POINT_CALLBACK_NAME = "com.cyderio.offerwall.utils.loader.CyderioOfferwallPointListener";
		
		private CyderioPointCallback listener;
		internal CyderioPointEventCallbackListener (CyderioPointCallback listener) : base( CYDERIO_OFFERWALL_POINT_CALLBACK_NAME ) { 
			this.listener = listener;
		}
		
		void onReceivePoint(int point){
			Debug.Log("onReceivePoint : " + point);
			if(listener != null) {
				listener.onReceivePoint(point);
			}
		}
		void onErrorReceivePoint(string message){
			Debug.Log("onErrorReceivePoint : " + message);
			if(listener != null) {
				listener.onErrorReceivePoint(message);
			}
		}
		
		void onResultPoint(int point){
			Debug.Log("onResultPoint : " + point);
			if(listener != null) {
				listener.onResultPoint(point);
			}
		}
		void onErrorResultPoint(string message){
			Debug.Log("onErrorResultPoint : " + message);
			if(listener != null) {
				listener.onErrorResultPoint(message);
			}
		}
		
	}
}
