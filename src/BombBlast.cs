/*
 * Unless the game is already won or paused at Start, spawns the blast prefab every 5 seconds,
 * starting at once, at a random generate point and plays other's AudioSource.
 */
using System;
using UnityEngine;

public class BombBlast : MonoBehaviour {
	
	
	public Transform prefeb;
	private int totalGenPoints;
	public GameObject[] bombGeneratePoint;
	public GameObject other;
	
	void Start() {
		
		if (Global.isSucess || Global.isPause) {
			print ("paused !!!!");
		} 
		else 
		{
			InvokeRepeating ("generateBlast", 0, 5f);
		}
	}
	
	void Update () {   
		
	}
	
	void generateBlast ()
	{
		// Range(0, 3) yields 0 to 2, so bombGeneratePoint needs at least three entries.
		Instantiate (prefeb, bombGeneratePoint [UnityEngine.Random.Range (0, 3)].transform.position, Quaternion.identity);
		other.GetComponent<AudioSource>().Play();
	}
}
