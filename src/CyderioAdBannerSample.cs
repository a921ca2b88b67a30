/*
 * Drives a CyderioAdBanner in one scene. Start creates the plugin once and subscribes to its two
 * events, whose handlers only log. The buttons configure and show a banner at position 1 or 2, or
 * dismiss it. Escape dismisses and releases the plugin before loading scene 2, and OnDestroy
 * unsubscribes, dismisses and releases again.
 */
using UnityEngine;
using Cyderio.AD.Banner;
using UnityEngine.SceneManagement;

public class CyderioAdBannerSample : MonoBehaviour {
	private CyderioAdBanner bannerPlugin;

	// Use this for initialization
	void Start () {
		Debug.Log("Start - CyderioAdBannerSample");

		if(bannerPlugin == null){
			bannerPlugin = new CyderioAdBanner(CyderioCommons.PUB_KEY, CyderioCommons.USER_ID);
			bannerPlugin.OnBannerReceive += OnBannerReceive;
			bannerPlugin.AdNotFound += AdNotFound;
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(bannerPlugin != null){
				bannerPlugin.dismissBanner();

				// After this, the scene load triggers OnDestroy, so dismissBanner and release run
				// a second time on the same plugin.
				bannerPlugin.release();
			}
			
			SceneManager.LoadScene(2);
		}
	}

	void OnDestroy(){
		Debug.Log("OnDestroy");
		if(bannerPlugin != null){
			bannerPlugin.OnBannerReceive -= OnBannerReceive;
			bannerPlugin.AdNotFound -= AdNotFound;

			bannerPlugin.dismissBanner();

			bannerPlugin.release();
		}
	}

	/// <summary>
	/// Every setting is sent again before showBanner, since another button may have left different
	/// values on the plugin. Top uses position 1 and height 120 and turns the permission popup off.
	/// </summary>
	public void OnClickBannerTop(){
		Debug.Log("OnClickBannerTop");	
		if(bannerPlugin != null){
			bannerPlugin.setOfferwallFullScreen(true);
			bannerPlugin.setOrientationPortrait(true);
			bannerPlugin.setBannerPosition(1);
			
			bannerPlugin.setBannerHeight(120);
			
			bannerPlugin.setShowPermissionPopup(false);
			
			bannerPlugin.showBanner();
		}
	}

	/// <summary>
	/// Bottom uses position 2 and height 150 and leaves the permission popup setting untouched, so
	/// whatever was set before still holds.
	/// </summary>
	public void OnClickBannerBottom(){
		Debug.Log("OnClickBannerBottom");	
		if(bannerPlugin != null){
			bannerPlugin.setOfferwallFullScreen(true);
			bannerPlugin.setOrientationPortrait(true);
			bannerPlugin.setBannerPosition(2);

			bannerPlugin.setBannerHeight(150);		
			bannerPlugin.showBanner();
		}
	}

	public void OnClickBannerRemove(){
		Debug.Log("OnClickBannerRemove");
		if(bannerPlugin != null){
			bannerPlugin.dismissBanner();
		}
	}

	public void OnBannerReceive(){
		Debug.Log("OnBannerReceive");

		
	}

	public void AdNotFound(){
		Debug.Log("AdNotFound");
	}
}
