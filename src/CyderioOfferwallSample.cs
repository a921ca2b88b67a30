/*
 * Sample scene for the offerwall and point wrappers. Start creates one of each and subscribes
 * handlers that only log. Each layout button sends orientation, layout type, contact position and
 * full screen to the offerwall, then calls startOfferwall. The point buttons request the balance
 * or spend 10 points. OnDestroy unsubscribes every handler and releases the offerwall; the point
 * wrapper is only unsubscribed.
 */
using UnityEngine;
using Cyderio.Offerwall;
using Cyderio.Point;
using UnityEngine.SceneManagement;

public class CyderioOfferwallSample : MonoBehaviour {
	private CyderioOfferwall offerwallPlugin;
	private CyderioPoint pointPlugin;

	// Use this for initialization
	void Start () {
		
		// The null checks create each wrapper once per component; each constructor creates its
		// Java object and calls init right away.
		if(offerwallPlugin == null){
			offerwallPlugin = new CyderioOfferwall(CyderioCommons.PUB_KEY, CyderioCommons.USER_ID);
			offerwallPlugin.OnOfferwallLoadComplete += OnOfferwallLoadComplete;
			offerwallPlugin.OnOfferwallLoadError += OnOfferwallLoadError;
			offerwallPlugin.OnOfferwallClosed += OnOfferwallClosed;
		}
		
		if(pointPlugin == null){
			pointPlugin = new CyderioPoint( CyderioCommons.PUB_KEY, CyderioCommons.USER_ID);
			// These handlers run when the Java side answers. The path goes proxy, then the
			// explicit interface method, then the public event, and the wrapper also shows its own
			// message.
			pointPlugin.OnReceviePoint += OnSuccessMyPointReceive;
			pointPlugin.OnErrorReceivePoint += OnErrorMyPointReceive;
			pointPlugin.OnResultPoint += OnSuccessDecreasePointResult;
			pointPlugin.OnErrorResultPoint += OnErrorDecreasePointResult;
		}

	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Loading another scene destroys this one, so OnDestroy runs and releases the
			// offerwall.
			SceneManager.LoadScene(0);
		}
	}

	void OnDestroy(){
		Debug.Log("OnDestroy");
		if(offerwallPlugin != null){
			offerwallPlugin.OnOfferwallLoadComplete -= OnOfferwallLoadComplete;
			offerwallPlugin.OnOfferwallLoadError -= OnOfferwallLoadError;
			offerwallPlugin.OnOfferwallClosed -= OnOfferwallClosed;
			// Unsubscribing first means no late callback from the Java side reaches this destroyed
			// component during or after release.
			offerwallPlugin.releaseOfferwall();
		}
		
		if(pointPlugin != null){
			pointPlugin.OnReceviePoint -= OnSuccessMyPointReceive;
			pointPlugin.OnErrorReceivePoint -= OnErrorMyPointReceive;
			pointPlugin.OnResultPoint -= OnSuccessDecreasePointResult;
			pointPlugin.OnErrorResultPoint -= OnErrorDecreasePointResult;
		}
	}

	/// <summary>
	/// Bar buttons send type 0, Card buttons type 1 and Grid buttons type 2; portrait buttons pass
	/// true and landscape buttons false.
	/// </summary>
	public void OnClickOfferwallPortraitBar(){
		Debug.Log("OnClickOfferwallPortraitBar");	
		if(offerwallPlugin != null){
			offerwallPlugin.setOrientationPortrait(true);
			offerwallPlugin.setOfferwallType(0);
			// False is sent on every launch, because the landscape grid button leaves it set to
			// true.
			offerwallPlugin.setContactPositionTop(false);
			// All six layouts ask for full screen before starting.
			offerwallPlugin.setOfferwallFullScreen(true);
			offerwallPlugin.startOfferwall();
		}
	}

	public void OnClickOfferwallLandscapeBar(){
		Debug.Log("OnClickOfferwallLandscapeBar");		
		if(offerwallPlugin != null){
			offerwallPlugin.setOrientationPortrait(false);
			offerwallPlugin.setOfferwallType(0);
			offerwallPlugin.setContactPositionTop(false);
			offerwallPlugin.setOfferwallFullScreen(true);
			offerwallPlugin.startOfferwall();
		}
	}

	public void OnClickOfferwallPortraitCard(){
		Debug.Log("OnClickOfferwallPortraitCard");
		if(offerwallPlugin != null){
			offerwallPlugin.setOrientationPortrait(true);
			offerwallPlugin.setOfferwallType(1);
			offerwallPlugin.setContactPositionTop(false);
			offerwallPlugin.setOfferwallFullScreen(true);
			offerwallPlugin.startOfferwall();
		}
	}

	public void OnClickOfferwallLandscapeCard(){
		Debug.Log("OnClickOfferwallLandscapeCard");	
		if(offerwallPlugin != null){
			offerwallPlugin.setOrientationPortrait(false);
			offerwallPlugin.setOfferwallType(1);
			offerwallPlugin.setContactPositionTop(false);
			offerwallPlugin.setOfferwallFullScreen(true);
			offerwallPlugin.startOfferwall();
		}
	}

	public void OnClickOfferwallPortraitGrid(){
		Debug.Log("OnClickOfferwallPortraitGrid");
		if(offerwallPlugin != null){
			offerwallPlugin.setOrientationPortrait(true);
			offerwallPlugin.setOfferwallType(2);
			offerwallPlugin.setContactPositionTop(false);
			offerwallPlugin.setOfferwallFullScreen(true);
			offerwallPlugin.startOfferwall();
		}
	}
	
	public void OnClickOfferwallLandscapeGrid(){
		Debug.Log("OnClickOfferwallLandscapeGrid");
		if(offerwallPlugin != null){
			offerwallPlugin.setOrientationPortrait(false);
			offerwallPlugin.setOfferwallType(2);
            // Only the landscape grid puts the contact at the top; the other layouts set it back,
            // as the setting stays on the Java object between launches.
            offerwallPlugin.setContactPositionTop(true);
			offerwallPlugin.setOfferwallFullScreen(true);
			offerwallPlugin.startOfferwall();
		}
	}
	
	public void OnClickGetMyPoint(){
		Debug.Log("OnClickGetMyPoint");
		if(pointPlugin != null){
			// Nothing is returned here; the balance arrives in OnSuccessMyPointReceive or
			// OnErrorMyPointReceive.
			pointPlugin.getPoint();
		}
	}

	public void OnClickDecreasePoint(){
		Debug.Log("OnClickDecreasePoint - 10point");		
		if(pointPlugin != null){
			// Each press asks to deduct 10 points. If the Java side reports 240,
			// OnSuccessDecreasePointResult logs 240 and the wrapper shows "차감 후 나의 포인트 : 240P";
			// failures go to OnErrorDecreasePointResult.
			pointPlugin.usePoint(10);
		}
	}
	
	/// <summary>
	/// The log text differs from the method name, so search the log for OnSuccessOfferwallLoaded.
	/// </summary>
	public void OnOfferwallLoadComplete(){
		Debug.Log("OnSuccessOfferwallLoaded");
	}
	
	public void OnOfferwallLoadError(){
		Debug.Log("OnOfferwallLoadError");
	}
	
	public void OnOfferwallClosed(){
		Debug.Log("OnOfferwallClosed");
	}
	
	public void OnSuccessMyPointReceive(int point){
		Debug.Log("OnSuccessMyPointReceive - " + point);
	}
	
	public void OnErrorMyPointReceive(string message){
		Debug.Log("OnErrorMyPointReceive - " + message );
	}
	
	public void OnSuccessDecreasePointResult(int point){
		Debug.Log("OnSuccessDecreasePointResult - " + point);
	}
	
	public void OnErrorDecreasePointResult(string message){
		Debug.Log("OnErrorDecreasePointResult - " + message);
	}

}
