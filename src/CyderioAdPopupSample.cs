/*
 * Opens a popup ad as soon as the scene starts. It uses the orientation chosen in
 * CyderioAdSample.isPortrait for both the Unity screen and the plugin. Escape asks the plugin to
 * run its close popup with the same settings instead of leaving straight away. The scene changes
 * to 2 only when RequestClose receives "close" or JoinCampaign fires, and OnDestroy only
 * unsubscribes.
 */
using UnityEngine;
using Cyderio.AD.Popup;
using UnityEngine.SceneManagement;
using Cyderio.Sample;

public class CyderioAdPopupSample : MonoBehaviour {
	private CyderioAdPopup popupPlugin;


	// Use this for initialization
	void Start () {
		Debug.Log("Start - CyderioAdPopupSample");

		// The screen orientation is set before the plugin is created, so the popup opens in the
		// orientation that was chosen.
		if(CyderioAdSample.isPortrait){
			Screen.orientation = ScreenOrientation.Portrait;
		}else{
			Screen.orientation = ScreenOrientation.Landscape;
		}

		if(popupPlugin == null){
			popupPlugin = new CyderioAdPopup(CyderioCommons.PUB_KEY, CyderioCommons.USER_ID);
			popupPlugin.AdNotFound += AdNotFound;
			popupPlugin.OnDismiss += OnDismiss;
			popupPlugin.RequestClose += RequestClose;
			popupPlugin.JoinCampaign += JoinCampaign;

			if(CyderioAdSample.isPortrait){
				popupPlugin.setOrientationPortrait(true);
			}else{
				popupPlugin.setOrientationPortrait(false);
			}

			popupPlugin.setPopupFullScreen(true);
			
			popupPlugin.startOpenPopup();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(popupPlugin != null){
				// Orientation and full screen are sent again before startClosePopup, so the close
				// popup uses the same settings as the open one.
				if(CyderioAdSample.isPortrait){
					popupPlugin.setOrientationPortrait(true);
				}else{
					popupPlugin.setOrientationPortrait(false);
				}

				popupPlugin.setPopupFullScreen(true);

				popupPlugin.startClosePopup();
			}
		}
	}

	void OnDestroy(){
		if(popupPlugin != null){
			popupPlugin.AdNotFound -= AdNotFound;
			popupPlugin.OnDismiss -= OnDismiss;
			popupPlugin.RequestClose -= RequestClose;
			popupPlugin.JoinCampaign -= JoinCampaign;
		}
	}

	public void AdNotFound(string type) {
		Debug.Log("AdNotFound");
	}

	public void OnDismiss(string type) {
		Debug.Log("OnDismiss");
	}

	public void RequestClose(string type) {
		Debug.Log("RequestClose");
		// Any other type keeps the scene open; type must not be null, or Equals throws.
		if(type.Equals("close")){
			SceneManager.LoadScene(2);
		}
	}

	public void JoinCampaign(string type) {
		Debug.Log("JoinCampaign");
		SceneManager.LoadScene(2);
	}
}
