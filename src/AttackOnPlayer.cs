/*
 * Reacts when a collider tagged "attack" enters this object's trigger while its Status hp is
 * positive. It stops patrolling, turns toward that collider, plays a random attack clip, hides the
 * player's guns and raises Global.attackOnPlayer. From then on, OnGUI draws a full-screen kill
 * texture every frame, since nothing here clears the flag.
 */
using System;
using UnityEngine;

public class AttackOnPlayer : MonoBehaviour {

	public PatrolBehavior patrolBehavior;
	public Status status;
	public AnimationClip[] attackAnimation;
	/// <summary>
	/// Static, so every instance shares the loaded texture; each instance's Start loads it again
	/// from Resources.
	/// </summary>
	static Texture killScreenEffect = null;
	private GunHanddle gunHanddler;
	private bool showKillScreenEffect = false;
	public static bool attack = false;

	public void StartApptInitialize ()
	{
		StartAppWrapper.loadAd();
	}
	
	
	public void ShowStartApp ()
	{
		StartAppWrapper.showAd();
		StartAppWrapper.loadAd();
	}

	void Start()
	{
		killScreenEffect = Resources.Load("kill-screen-effect") as Texture;
		gunHanddler = GameObject.Find("Player").GetComponent<GunHanddle>();
		
	}

	void OnTriggerEnter(Collider other) {
		print (other.tag);
		
		if(status.hp>0 && other.tag == "attack")
		{
			patrolBehavior.enabled = false;
			// The direction keeps its height difference, so a target above or below tilts this
			// object.
			transform.forward = (other.transform.position - transform.position);
			// Integer Random.Range excludes the maximum, so three clips give index 0, 1 or 2;
			// StopAll halts every other clip during the 0.2 s crossfade.
			animation.CrossFade(attackAnimation[UnityEngine.Random.Range(0, attackAnimation.GetLength(0))].name, 0.2f, PlayMode.StopAll);

			showKillScreenEffect = true;
			gunHanddler.HideAllGuns();
			Global.attackOnPlayer = true;
			
		}
	}
	
	void OnGUI() {
		
		if(showKillScreenEffect){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), killScreenEffect);
   		}
	}
}
