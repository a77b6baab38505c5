/*
 * Runs the title screen. Start loads and shows an ad through the ad wrapper, requests and shows a
 * banner, and preloads an interstitial. OnGUI draws the background with Play and More buttons
 * until Escape sets isExit. It then draws an exit dialog instead: Yes quits, and No closes the
 * dialog and shows the interstitial if it has loaded.
 */
using UnityEngine;

public class FirstSceneScript : MonoBehaviour {
	
	/// <summary>
	/// Needs at least five customStyles: indices 0 and 1 style Play and More, and 3 and 4 style Yes
	/// and No.
	/// </summary>
	public GUISkin skin;
	public Texture backgroung;
	public Texture playButton;
	public Texture moreButton;
	public Texture btnExit;
	public Texture bg;

	private bool isExit = false;


	public void StartApptInitialize ()
	{
		StartAppWrapper.loadAd();
	}
	
	
	public void ShowStartApp ()
	{
		// Loading right after showing keeps a fresh ad requested for the next ShowStartApp call.
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}

	void Start () 
	{
		
		// The ad is loaded before ShowStartApp is asked to show it.
		StartApptInitialize ();
		ShowStartApp ();
		GoogleMobileAdsScript.RequestBanner();
		// bannerView is read right after RequestBanner, which has to have assigned it by then.
		GoogleMobileAdsScript.bannerView.Show();
		GoogleMobileAdsScript.RequestInterstitial();
		
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			isExit = true;
		}
		
	}
	
	void OnGUI () 
	{
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), backgroung);
		
		// isExit is tested in two separate blocks, so pressing No clears it and the menu returns
		// on the next OnGUI pass.
		if (!isExit) {
			
			//PLAY
			if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.36f, Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles [0])) {
			
			// Loads the scene at build index 1.
			Application.LoadLevel(1);
		}
			
			
			//MORE	
			if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.1f), string.Empty, skin.customStyles[1])) {
				print ("More Games...");
				// Opens an external store page; the menu stays in place.
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.commando.sniper.shooter&hl=en");
			}
			
		  
		}
		
		if (isExit) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bg);
			GUI.DrawTexture (new Rect (Screen.width * 0.15f, Screen.height * 0.12f, Screen.width * 0.7f, Screen.height * 0.7f), btnExit);
			
			//YES
			if (GUI.Button (new Rect (Screen.width * 0.3f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty,skin.customStyles[3])) {
				Application.Quit ();
			}
			
			//NO
			if (GUI.Button (new Rect (Screen.width * 0.6f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty,skin.customStyles[4])) {
				isExit = false;
				// IsLoaded is checked first so the interstitial is shown only once it has finished
				// loading.
				if (GoogleMobileAdsScript.interstitial.IsLoaded())
				{
					GoogleMobileAdsScript.ShowInterstitial();
				}
				
			}
		}
		
	}
}
