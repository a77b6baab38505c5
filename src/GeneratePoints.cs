/*
 * Spawns the level's deer from a prefab on a timer and decides when the level is won. Awake reads
 * the saved level, resets Global.enemyCounter and schedules WalkOnAtATime every 7 seconds for
 * levels 1 to 10. Each call spawns one deer at a random point and gives its PatrolBehavior a
 * random route, the walk clips and the walk speed. It then checks the level's spawn quota: once
 * reached, spawning is cancelled, and if no stag-tagged object is active, Global.isSucess is set.
 * Update keeps totalGenPoints, the number of spawn points in use, in line with the level.
 */
using System;
using UnityEngine;

public class GeneratePoints : MonoBehaviour
{

		/// <summary>
		/// Serializable so the Inspector can edit the routes; each entry's Transform array is given
		/// whole to one spawned deer.
		/// </summary>
		[Serializable]
		public class PatrolPoints
		{
				public Transform[] points;
}

public	PatrolPoints[] patrolPoints;


public GameObject generateObject;
public GameObject secondGenerateObject;
/// <summary>
/// WalkOnAtATime uses only the first totalGenPoints entries, so level 9 needs at least five.
/// </summary>
public Transform[] generatingPoints;
public AnimationClip[] walkAnimationList;
public AnimationClip[] runAnimationList;


public float walkSpeed = 1.0f;
public float runSpeed = 2.0f;

// for manage generated object level wise
private int selectedLevel;

public Material skb1;
public Material skb2;
public Material skb3;
public Material skb4;
public Material skb5;

private int totalGenPoints;

/// <summary>
/// The same 7-second repeat rate is passed to every level's InvokeRepeating.
/// </summary>
private float deerGenerateTime=7.0f;


void Awake ()
{
		// Defaults to level 1; any value outside 1 to 10 schedules no spawning.
		selectedLevel = PlayerPrefs.GetInt ("selectedLevel", 1);
		// Global is static and keeps values across scene loads, so the count is reset for this
		// run.
		Global.enemyCounter = 0;
		//level 1
		if (selectedLevel == 1) {

				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		} 
		

		else if (selectedLevel == 2) {
				print ("level2");
				
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		} 
		
		
		else if (selectedLevel == 3) {
				print ("level3");
				
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		} 
		else if (selectedLevel == 4) {
				print ("level4");
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		}
		//level 5 
		
		else if (selectedLevel == 5) {
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
				
		} else if (selectedLevel == 6) {
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
				
				
		}
		//level 7 
		else if (selectedLevel == 7) {

				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		} else if (selectedLevel == 8) {
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
				
				
		}
		
		else if (selectedLevel == 9) {
				print ("9");
				// Level 9 is the only level that enables the second object.
				secondGenerateObject.SetActive (true);
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		} else if (selectedLevel == 10) {
				InvokeRepeating ("WalkOnAtATime", 0, deerGenerateTime);
		}

}


// Use this for initialization

		void Start ()
		{
		}
		
		// Update is called once per frame

		void Update ()
		{
				// Derived only from selectedLevel: levels 3, 5, 7 and 9 use 3, 4, 4 and 5 points,
				// and every other level uses 2.
				if (selectedLevel == 3) {
						totalGenPoints = 3;
				} else if (selectedLevel == 5) {
						totalGenPoints = 4;
				} else if (selectedLevel == 7) {
						totalGenPoints = 4;
				} else if (selectedLevel == 9) {
						totalGenPoints = 5;
						
				} else {
						totalGenPoints = 2;
				}
		}

void WalkOnAtATime ()

		{

				// Paused, lost, won or gun-selection states skip the tick without counting, so
				// only real spawns advance the quota.
				if (Global.isPause || Global.attack || Global.isSucess || Global.selectGuns) {
						return;
				}
				// Counted before spawning: on level 1 the sixth call brings the count to 6 and
				// meets the quota below.
				Global.enemyCounter++;
				// Integer Random.Range excludes the maximum, so with totalGenPoints 3 the point
				// index is 0, 1 or 2.
				GameObject deer = Instantiate (generateObject, generatingPoints [UnityEngine.Random.Range (0, totalGenPoints)].transform.position, Quaternion.identity) as GameObject;
				
		
				PatrolBehavior ptrlBeh = deer.GetComponent<PatrolBehavior> ();
				// The route is picked independently of the spawn point, and patrolPoints must not
				// be empty.
				ptrlBeh.patrolPoints = patrolPoints [UnityEngine.Random.Range (0, patrolPoints.Length)].points;
				
				ptrlBeh.patrolWalkAnimationList = walkAnimationList;
				ptrlBeh.patrolWalkSpeed = walkSpeed;

		// Collects every active stag-tagged object in the scene at this moment, after the new deer
		// is created.
		GameObject[] enemys = GameObject.FindGameObjectsWithTag ("stag");
		// Quotas for levels 1 to 10 are 6, 8, 10, 12, 12, 12, 14, 16, 18 and 20. The win test runs
		// only in the call that meets the quota, because that call also cancels the repeat.
		if (selectedLevel == 1) 
		{
						if (Global.enemyCounter >= 6) 
			{
								CancelInvoke ("WalkOnAtATime");
								print ("cleared level");
								if (enemys.Length == 0) 
				{
										Global.isSucess = true;
										print ("won");
								}
						}
		} 
		else if (selectedLevel == 2) 
		{
				if (Global.enemyCounter >= 8) 
			{
								CancelInvoke ("WalkOnAtATime");
								if (enemys.Length == 0) {
										Global.isSucess = true;
										print ("won");
								}
						}
		} 
		else if (selectedLevel == 3) 
		{
				if (Global.enemyCounter >= 10) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 4) 
		{
				if (Global.enemyCounter >= 12) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 5) 
		{
				if (Global.enemyCounter >= 12) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 6) 
		{
				if (Global.enemyCounter >= 12) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 7) 
		{
				if (Global.enemyCounter >= 14) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 8) 
		{
				if (Global.enemyCounter >= 16) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 9) 
		{
				if (Global.enemyCounter >= 18) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		} 
		else if (selectedLevel == 10)
			{
				if (Global.enemyCounter >= 20) 
			{
						CancelInvoke ("WalkOnAtATime");
						if (enemys.Length == 0) 
				{
								Global.isSucess = true;
								print ("won");
						}
				}
		}
				
		
		
		}

		/// <summary>
		/// Picks from all generating points and gives each deer run or walk clips and speed.
		/// Range(0, 2) returns 0 or 1, so each choice has even odds. Once nine or more stags exist,
		/// it cancels its own repeat and reschedules itself to run 13 s later and then every 15 s.
		/// </summary>
		void WalkAndRun ()
		{
	
				
				GameObject deer = Instantiate (generateObject, generatingPoints [UnityEngine.Random.Range (0, generatingPoints.Length)].transform.position, Quaternion.identity)as GameObject;
				PatrolBehavior ptrlBeh = deer.GetComponent<PatrolBehavior> ();
				
				ptrlBeh.patrolPoints = patrolPoints [UnityEngine.Random.Range (0, patrolPoints.Length)].points;
		
				if (UnityEngine.Random.Range (0, 2) == 1) {
						ptrlBeh.patrolWalkAnimationList = runAnimationList;
						ptrlBeh.patrolWalkSpeed = runSpeed;
				} else {
						ptrlBeh.patrolWalkAnimationList = walkAnimationList;
						ptrlBeh.patrolWalkSpeed = walkSpeed;
				}
				
				GameObject[] enemys = GameObject.FindGameObjectsWithTag ("stag");
				if (enemys.Length >=9) {
						CancelInvoke ("WalkAndRun");
						InvokeRepeating ("WalkAndRun", 13f, 15f);
				}
		}
		
}
