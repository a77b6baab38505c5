/*
 * Runs the in-level overlay screens and timed hazard effects, coordinating with other code through
 * static Global flags. Awake resets those flags and health, and Start finds the Player's
 * GunHanddle, reads selectedLevel and schedules repeating bomb and fire-sound calls plus a
 * one-time gun switch. Update toggles pause on Escape, opens the gun picker on G and flags the
 * level cleared once no "stag"-tagged objects remain. OnGUI draws the pause, game-over
 * (Global.attack) or cleared panel, in that priority, with the gun picker on top. Its buttons
 * reset flags and reload scene 1 to restart or scene 0 for the main menu.
 */
using System;
using UnityEngine;

public class MainGame : MonoBehaviour
{
    private GeneratePoints generate;
	public Texture buttonPause;
	public Texture buttonCleared;
	public GUISkin skin;
    /// <summary>
    /// Found on the "Player" object in Start and used for showing and hiding guns, while the picker
    /// calls SwitchGun on the inspector-assigned gunHanddle, so both must be set.
    /// </summary>
    private GunHanddle gunHanddler;
    public static bool checkLevel;
    public RadarSystem redar;
    private int selectedLevel;
    public static bool sucess;
    public GunHanddle gunHanddle;
    public FPSInputController inputControler;
    /// <summary>
    /// Set by the Next button; while true, checkDeath stops re-raising Global.isSucess, so the
    /// cleared panel stays closed after the last stag is gone.
    /// </summary>
    private bool isNextLevel; 
    public BombBlast blst;
    public Texture gunsbg;
    /// <summary>
    /// Seconds the hit overlay stays on after hitedTime; with hitedTime 10 and 0.5, OnGUI draws
    /// playerHited until Time.time passes 10.5.
    /// </summary>
    public float hitedTextureShowRation = 0.5f;
    /// <summary>
    /// Starts at -2 so that -2 + 0.5 is below any Time.time and no hit flash shows before something
    /// sets it.
    /// </summary>
    public static float hitedTime = -2f;
    public Texture2D playerHited;
    public Texture2D bg;
    public Texture gameOverBg;
    public Transform bombexploin;
    public Transform bulletExplosion;
    int Check = 1;
    /// <summary>
    /// bombBlast picks with Random.Range(0, 4), whose integer upper bound is exclusive, so this
    /// needs at least four entries and only indices 0 to 3 are used.
    /// </summary>
    public GameObject[] bombGeneratePoint;
    public GameObject[] bulletGeneratePoint;
    int totalGenPoints;
    public GameObject other;
    public GameObject sound; 

    /// <summary>
    /// Static Global and HealthBar values outlive scene reloads, so they are cleared here before
    /// Start or OnGUI read them.
    /// </summary>
    private void Awake()
    {
        Global.isSucess = false;
        Global.attack = false;
        HealthBar.curHealth = 100.0f;
        Global.selectGuns = false;
        Global.attackOnPlayer = false;
    }
    public void StartApptInitialize()
    {
        StartAppWrapper.loadAd();
    }
    public void ShowStartApp()
    {
        StartAppWrapper.showAd();
        StartAppWrapper.loadAd();
    }
      /// <summary>
      /// Both InvokeRepeating timers start at once and keep firing; their targets return early
      /// unless an attack on the player is under way with no overlay open.
      /// </summary>
      void Start()
    {
        gunHanddler = GameObject.Find("Player").GetComponent<GunHanddle>();
        selectedLevel = PlayerPrefs.GetInt("selectedLevel", 1);
        InvokeRepeating("bombBlast", 0.0f, 3.0f);
        InvokeRepeating("playFireSound", 0.0f, 1);

        // Scheduled as repeating, but changeGun cancels itself in its first run, so the level's
        // gun is set once.
        InvokeRepeating("changeGun", 0.0f,1.0f);
  
        Check = PlayerPrefs.GetInt("selectedLevel", 1);
        StartApptInitialize();
        GoogleMobileAdsScript.RequestInterstitial();
    }
	void OnGUI()
	{  

		if (hitedTime + hitedTextureShowRation >= Time.time) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), playerHited);
		}
        if (Global.isPause) {
            // Called on every GUI pass while paused so the guns stay hidden until a resume path
            // calls showGuns.
            gunHanddler.HideAllGuns();

			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),bg);
            GUI.DrawTexture(new Rect(Screen.width * 0.15f, Screen.height * 0.12f, Screen.width * 0.7f, Screen.height * 0.7f), buttonPause);

            if ((GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[5])))
            {
                Global.isPause = !Global.isPause;
                gunHanddler.showGuns();
            }
			if ((GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[1])))
			{
                print("Restart...");
				Global.isPause = false;
                Global.isSucess=false;
				Application.LoadLevel(1);
			}
			if ((GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[2])))
			{
                print("Main Menu...");
				Global.isPause = false;
                Global.isSucess=false;
                Global.attack = false;
                // LoadLevel does not end this method, so the interstitial check below still runs
                // in the same call.
                Application.LoadLevel(0);
                if (GoogleMobileAdsScript.interstitial.IsLoaded())
                {
                    GoogleMobileAdsScript.ShowInterstitial();
                }
			}
        }
        else if (Global.attack)
        {
            print("game over !!!!!!");
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg);
            GUI.DrawTexture(new Rect(Screen.width * 0.15f, Screen.height * 0.12f, Screen.width * 0.7f, Screen.height * 0.7f), gameOverBg);

            if ((GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[5])))
            {
                Global.attack = false;
                gunHanddler.showGuns();
            }
            // Z restarts as well as the button; Load starts the device's activity indicator before
            // the reload, and health is reset because Global values survive it.
            if ((GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[1]))||(Input.GetKeyDown(KeyCode.Z)))
            {
                print("Restart...");
                print("Restart...");
                Global.attack = false;
                Load();
                Global.playerHealth = 100;
                Application.LoadLevel(1);
            }
            if ((GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[2])))
            {
                print("Main Menu...");
                Global.isPause = false;
                Global.isSucess=false;
                Global.attack = false;
                Application.LoadLevel(0);
                if (GoogleMobileAdsScript.interstitial.IsLoaded())
                {
                    GoogleMobileAdsScript.ShowInterstitial();
                }
            }

        }
        else if (Global.isSucess) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),bg);
            GUI.DrawTexture(new Rect(Screen.width * 0.15f, Screen.height * 0.12f, Screen.width * 0.7f, Screen.height * 0.7f), buttonCleared);

			if ((GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[1]))||(Input.GetKeyDown(KeyCode.A)))
			{
                print("Restart...");
				Global.isPause = false;
                Global.isSucess = false;
				Application.LoadLevel(1);
			}
            // Next level loads no scene; it clears isSucess, restores health and sets isNextLevel
            // so checkDeath does not raise the panel again.
            if ((GUI.Button(new Rect(Screen.width * 0.45f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[0]))||(Input.GetKeyDown(KeyCode.N)))
			{
				print ("next level...");
                isNextLevel = true;
				Global.isSucess = false;
				Global.playerHealth = 100;
			}
			if ((GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), string.Empty, skin.customStyles[2])))
			{
				print("Main Menu...");
                Application.LoadLevel(0);
                if (GoogleMobileAdsScript.interstitial.IsLoaded())
                {
                    GoogleMobileAdsScript.ShowInterstitial();
                }
			}

		}
        // Not part of the else-if chain, so the picker can draw over a panel; Escape clears
        // selectGuns when pausing.
        if (Global.selectGuns)
        {
            gunHanddler.HideAllGuns();
            GUI.DrawTexture(new Rect(Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.6f, Screen.height * 0.7f), gunsbg);
            // Slot 0 is always available (also F1); the other slots depend on Global.gun2 to gun4
            // and map F4 to slot 1, F2 to slot 2 and F3 to slot 3.
            if ((GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[7]))||(Input.GetKeyDown(KeyCode.F1)))
            {
				print("gun1");
				inputControler.enabled = true;
				gunHanddler.showGuns();
                gunHanddle.SwitchGun(0);
                Global.selectGuns = false;
            }
            if (Global.gun2)
            {
                // Choosing slot 1 (like slot 3) only switches the gun and closes the picker;
                // unlike slots 0 and 2 it does not re-enable inputControler or call showGuns.
                if ((GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[8])) || (Input.GetKeyDown(KeyCode.F4)))
                {
                    gunHanddle.SwitchGun(1);
                    Global.selectGuns = false;
                }
            }
            else
            {
                // Locked slot: the button results are ignored, so these only draw the gun image
                // with the customStyles[11] overlay on it.
                GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[8]);
                GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.38f, Screen.width * 0.15f, Screen.height * 0.2f), string.Empty, skin.customStyles[11]);
            }

            if (Global.gun3)
            {
                if ((GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[9])) || (Input.GetKeyDown(KeyCode.F2)))
                {
                    inputControler.enabled = true;
                    gunHanddler.showGuns();
                    gunHanddle.SwitchGun(2);
                    
                    Global.selectGuns = false;
                }
            }
            else
            {
                GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[9]);
                GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.6f, Screen.width * 0.15f, Screen.height * 0.2f), string.Empty, skin.customStyles[11]);
            }
            if (Global.gun4)
            {
                print("gi=un 4");
                if ((GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[10])) || (Input.GetKeyDown(KeyCode.F3)))
                {
                    gunHanddle.SwitchGun(3);
                    Global.selectGuns = false;
                    
                }
            }
            else
            {
				print("gun 4...");
                GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.2f), string.Empty, skin.customStyles[10]);
                GUI.Button(new Rect(Screen.width * 0.5f, Screen.height * 0.6f, Screen.width * 0.15f, Screen.height * 0.2f), string.Empty, skin.customStyles[11]);            
            }
         }
    }
    /// <summary>
    /// Called every frame from Update; it sets Global.isSucess whenever no object tagged "stag"
    /// exists, unless the player has already chosen Next.
    /// </summary>
    void checkDeath()
    {
        GameObject[] g = GameObject.FindGameObjectsWithTag("stag");
        if (g.Length == 0)
        {
            if (!isNextLevel) {
                Global.isSucess = true;
            }
            else
                return;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Escape toggles pause; pausing also closes the gun picker, and resuming shows the guns
        // and restores player input.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!Global.isPause)
            {
                Global.isPause = true;
                Global.selectGuns = false;
            }
            else
                if (Global.isPause)
                {
                    Global.isPause = false;
                    gunHanddler.showGuns();
                    inputControler.enabled = true;
                }
        }
        // G opens the gun picker and turns off inputControler; choosing slot 0 or 2, or resuming
        // from pause with Escape, turns it back on.
        if (Input.GetKeyDown(KeyCode.G))
        {
            Global.selectGuns = true;
            inputControler.enabled = false;
        }
        checkDeath();
    }
    /// <summary>
    /// Runs every 3 seconds and, only during an attack on the player with no panel or picker open,
    /// spawns an explosion at one of the first four bomb points and plays other's sound.
    /// </summary>
    void bombBlast()
    {
        if (Global.isSucess || Global.isPause || Global.attack ||Global.selectGuns || !Global.attackOnPlayer)
        {
            return;
        }
		Instantiate(bombexploin, bombGeneratePoint[UnityEngine.Random.Range(0,4)].transform.position, Quaternion.identity);
		other.GetComponent<AudioSource>().Play();

    }
    void playFireSound()
    {
        if (Global.isSucess || Global.isPause || Global.attack || Global.selectGuns || !Global.attackOnPlayer)
        {
            return;
        }

        sound.GetComponent<AudioSource>().Play();
    }
   /// <summary>
   /// Starts a large handheld activity indicator to show while the restart reloads the scene.
   /// </summary>
   void Load()
   {
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
	}
    /// <summary>
    /// Maps selectedLevel 1, 2, 3 to gun slots 0, 1, 2; any other level leaves the current gun
    /// unchanged.
    /// </summary>
    void changeGun()
    {
        if (selectedLevel == 1)
        {
            gunHanddler.SwitchGun(0);
        }
        else if (selectedLevel == 2)
        {
            gunHanddler.SwitchGun(1);
        }
        else if (selectedLevel == 3)
        {
            gunHanddler.SwitchGun(2);
        }
        CancelInvoke("changeGun");
    }
}
