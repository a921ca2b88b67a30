/*
 * Menu for the ad samples. Escape returns to scene 0. The buttons load scene 3 for the popup
 * (after storing the chosen orientation), scene 4 for the banner or scene 5 for the native ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Cyderio.Sample{
	public class CyderioAdSample : MonoBehaviour {

		/// <summary>
		/// It is static, so the value survives the scene load, and CyderioAdPopupSample.Start reads
		/// it to set the screen and plugin orientation.
		/// </summary>
		public static bool isPortrait = false;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
			if(Input.GetKeyDown(KeyCode.Escape)){
				SceneManager.LoadScene(0);
			}
		}
		
		public void OnClickPopupPortrait(){
			Debug.Log("OnClickPopupPortrait");
			isPortrait = true;	
			SceneManager.LoadScene(3);
		}

		public void OnClickPopupLandscape(){
			isPortrait = false;
			Debug.Log("OnClickPopupLandscape");
			SceneManager.LoadScene(3);		
		}
		
		public void OnClickBanner(){
			Debug.Log("OnClickBanner");		
			SceneManager.LoadScene(4);
		}
		
		public void OnClickNative(){
			Debug.Log("OnClickNative");		
			SceneManager.LoadScene(5);
		}
	}
}
