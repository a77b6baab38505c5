/*
 * Draws the health bar and decides loss and win. Start sets Global.playerHealth to 200 and starts
 * a once-a-second low-energy sound check. Once the attack is under way and no pause, loss, win or
 * gun selection is active, Update calls AddjustCurrentHealth every frame. That method flags a loss
 * when health is below zero and stags remain, and a win when health is positive and none remain.
 * It then recomputes playerHealth from curHealth and maxHealth.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	
	
	// Use this for initialization
	
	public static int maxHealth = 100;
	public static float curHealth = 100f;
	public Texture2D bgImage;
	public Texture2D fgImage;
	public GUISkin sking;
	public float n;
	private bool isHealthZero = false;
	public Texture gameOver;
	public GameObject EnergyLowsound;
	
	private int selectedLevel;
  	void Start () {
	
		Global.playerHealth = 200f;
		InvokeRepeating ("playEnergySound",0, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Global.isPause || Global.attack || Global.isSucess || Global.selectGuns || !Global.attackOnPlayer) {
			return;
		}
		AddjustCurrentHealth (2);
		
		
	}
	
	void OnGUI () {
		
		GUI.BeginGroup(new Rect(0, 0, 200, Screen.height*0.3f));
	
		GUI.Box (new Rect (0, 0, 1000, 32),string.Empty,sking.customStyles[0]);
		// The bar's width in pixels is playerHealth itself, clipped by the 200-pixel-wide group.
		GUI.Box (new Rect (0, 0, Global.playerHealth, 32), string.Empty,sking.customStyles[1]);
		GUI.EndGroup();
	}
	
	public void AddjustCurrentHealth(int adj){
		GameObject[] deer = GameObject.FindGameObjectsWithTag ("stag");
		// Loss needs both negative health and at least one active stag; with no stags left, the
		// win branch is tried instead.
		if (Global.playerHealth < 0 && deer.Length > 0) {
			curHealth = 0;
			
			print ("health bar Zero ");
			isHealthZero = true;
			Global.attack = true;
			Global.ads = true;
			
		} 
		else if (Global.playerHealth > 0 && deer.Length <= 0) {
			Global.isSucess = true;
			print ("Sucess ");
		}
		
		if (Global.playerHealth <= 190 && Global.playerHealth > 185) {
			print ("energy low");
			EnergyLowsound.GetComponent<AudioSource>().Play();
		}
				
		if (curHealth > maxHealth) {
			curHealth = maxHealth;
		}
		if (maxHealth < 1)
		{
			maxHealth = 1;
		}
		// With curHealth 100 and maxHealth 100, a 1280-pixel screen gives 640 * 1 = 640.
		// Screen.width / 2 is integer division, so 1281 also gives 640.
		Global.playerHealth = Screen.width / 2 * (curHealth / maxHealth);
	}
	
	void playEnergySound() {
		// The 185 to 190 window catches health dropping past 190. The sound plays only while this
		// AudioSource's volume is below 1; the volume is then set to 1 and the repeat cancelled,
		// so the sound plays once.
		if (Global.playerHealth <= 190 && Global.playerHealth > 185) 
		{
			print ("energy low");
			if (audio.volume < 1) {
				audio.volume = 1;
				EnergyLowsound.GetComponent<AudioSource>().Play();
				CancelInvoke ("playEnergySound");
			}
			
		}
		
	}
}
