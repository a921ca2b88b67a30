using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Entry screen, scene 0; the back key quits the app.
/// </summary>
public class CyderioMainSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	public void OnClickOfferwall(){
		Debug.Log("OnClickOfferwall");
		
		SceneManager.LoadScene(1);
	}
	
	public void OnClickAd(){
		Debug.Log("OnClickAd");
		SceneManager.LoadScene(2);
	}
}
