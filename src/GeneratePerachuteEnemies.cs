/*
 * Reads the saved level in Awake. On levels 2 and 3, Start polls every 4 seconds until
 * Global.attackOnPlayer is raised, then activates all twelve pre-placed enemy objects, stops the
 * polling and sets Global.perachute. Other levels schedule nothing, and a won, paused or attack
 * state at Start skips scheduling.
 */
using UnityEngine;

public class GeneratePerachuteEnemies : MonoBehaviour {

	
	private int totalGenPoints;
	
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject enemy7;
	public GameObject enemy8;
	public GameObject enemy9;
	public GameObject enemy10;
	public GameObject enemy11;
	public GameObject enemy12;
	
	
	private int selectedLevel;
	
	void Awake ()
	{
		// Falls back to level 1 when no selectedLevel has been saved.
		selectedLevel = PlayerPrefs.GetInt ("selectedLevel", 1);
		totalGenPoints = 0;
	}
	
	// Use this for initialization
	void Start () {
		
		if (Global.isSucess || Global.isPause || Global.attack) {
			print ("paused !!!!");
		} 
		else 
		{
			if (selectedLevel == 2) 
			{
				//perachute obstacles with deer
				InvokeRepeating("generatePerachuteEnemieesLevelthree",0,4.0f);
			}
			else if (selectedLevel==3)
			{
				//perachute obstacles with deer
				InvokeRepeating("generatePerachuteEnemieesLevelthree",0,4.0f);
			} 
			
			
		}
	}
	
	void Update () 
	{
		
	}
	
	void generatePerachuteEnemiees () 
	{
		if(Global.attackOnPlayer)
		{
			enemy1.SetActive(true);
			enemy2.SetActive(true);
			enemy3.SetActive(true);
			enemy4.SetActive(true);
			
			CancelInvoke ("generatePerachuteEnemiees");
			// Removes this repeating call by name so the four enemies activate once.
			Global.perachute = true;
		}
	}
	
	void generatePerachuteEnemieesLevelthree ()
	{
		if(Global.attackOnPlayer)
		{
			enemy1.SetActive(true);
			enemy2.SetActive(true);
			enemy3.SetActive(true);
			enemy4.SetActive(true);
			enemy5.SetActive(true);
			enemy6.SetActive(true);
			enemy7.SetActive(true);
			enemy8.SetActive(true);
			enemy9.SetActive(true);
			enemy10.SetActive(true);
			enemy11.SetActive(true);
			enemy12.SetActive(true);
			// Cancelling by name ends the repeat after the first pass that sees the attack, so the
			// twelve enemies are activated once.
			CancelInvoke ("generatePerachuteEnemieesLevelthree");
			Global.perachute = true;
		}
	}
}
