/*
 * Requests a native ad through CyderioAdNative and keeps the latest response. OnReceive parses the
 * JSON into NativeData, and the click button passes its appkey to nativeClick. nativeData is
 * cleared at start, before each new request and on destroy, so a click works only after a response
 * has come in for the latest request.
 */
using UnityEngine;
using Cyderio.AD.Native;
using UnityEngine.SceneManagement;

public class CyderioAdNativeSample : MonoBehaviour {

	private NativeData nativeData;
	private CyderioAdNative nativePlugin;
	/// <summary>
	/// JsonUtility fills the public fields whose names match the JSON keys:
	/// {"appkey":"a1","title":"t"} sets those two fields and leaves the rest null.
	/// </summary>
	internal class NativeData
	{
		public string appkey;
		public string app_icon;
		public string title;
		public string context;
		public string package_name;
	}

	// Use this for initialization
	void Start () {
		Debug.Log("Start - CyderioAdNativeSample");
		
		if(nativePlugin == null){
			nativePlugin = new CyderioAdNative(CyderioCommons.PUB_KEY, CyderioCommons.USER_ID);
			nativePlugin.AdNotFound += AdNotFound;
			nativePlugin.OnReceive += OnReceive; 
			nativePlugin.OnClickResult += OnClickResult;
		}
		
		// Start always clears nativeData, even when the plugin already exists.
		nativeData = null;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(nativePlugin != null){
				nativePlugin.releaseNative();
			}

			SceneManager.LoadScene(2);
		}
	}

	void OnDestroy(){
		Debug.Log("OnDestroy");
		if(nativePlugin != null){
			nativeData = null;
			nativePlugin.AdNotFound -= AdNotFound;
			nativePlugin.OnReceive -= OnReceive; 
			nativePlugin.OnClickResult -= OnClickResult;

			nativePlugin.releaseNative();
		}
	}

	public void OnClickGetNative(){
		Debug.Log("OnClickGetNative");
		
		if(nativePlugin != null){
			// Clearing nativeData first means that until the new response arrives, a click reports
			// a missing appkey instead of using the old ad.
			nativeData = null;
			nativePlugin.getNative();
		}
	}
	
	public void OnClickNativeClick(){
		Debug.Log("OnClickNativeClick");

		if(nativePlugin != null && nativeData != null){
			nativePlugin.nativeClick(nativeData.appkey);
		}else{
			Debug.Log("OnClickNativeClick - appKey not found");
			nativePlugin.showMessage("appkey가 없습니다.");
		}
	}
	
	public void AdNotFound(){
		Debug.Log("AdNotFound");
	}
	
	public void OnReceive(string json){
		Debug.Log("OnReceive : json=" + json);
		// A null json leaves nativeData as it was, which is null after a fresh request.
		if(json != null){
			nativeData = JsonUtility.FromJson<NativeData>(json);

			if(nativeData != null){
				Debug.Log("appkey=" + nativeData.appkey);
				Debug.Log("app_icon=" + nativeData.app_icon);
				Debug.Log("title=" + nativeData.title);
				Debug.Log("context=" + nativeData.context);
				Debug.Log("package_name=" + nativeData.package_name);

				if(nativePlugin != null){
					// Shows the parsed appkey on the device, so it can be checked before clicking.
					nativePlugin.showMessage("appkey=" + nativeData.appkey);
				}
			}else{
				Debug.Log("nativeData null");
			}
		}
	}
	
	public void OnClickResult(bool result){
		Debug.Log("OnClickResult : result=" + result);

		if(nativePlugin != null){
			nativePlugin.showMessage("click result=" + result);
		}
	}
	
}
