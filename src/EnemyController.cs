/*
 * Each frame, when the player is within distance and no won, paused, cleared or attack flag is
 * set, shows the flame and stops patrolling. It also turns level toward the player, drains
 * Global.playerHealth and loops the fire clip, firing at most once per fireRatio seconds. Out of
 * range, it hides the flame and resumes patrol, or plays idle when there is no PatrolBehavior.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {
    
	public float distance = 20.0f;
	public float fireRatio = 5.0f;
    public AnimationClip animIdle;
    public AnimationClip animFire;
	public PatrolBehavior patrolBehavior;
	private Status status;
	private Transform player;
	private float fireTime = 0f;
	
	private Transform target;
	public GameObject flame;
    private AudioSource enemySound;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		if (status == null)
		{
			status = GetComponent(typeof(Status)) as Status;
			
		}
		enemySound = GameObject.FindGameObjectWithTag ("enemySound").audio;
		// Starting the timer here makes the first shot wait one full fireRatio interval.
		fireTime = Time.time;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (status.hp <= 0) {
			return;
		}
		if (Vector3.Distance(player.position,transform.position) <=distance) {
			
			if (Global.isSucess || Global.isPause || Global.isleveleClear || Global.attack)
			{
				return;
			}
				
			if (flame != null)
				flame.SetActive (true);
			
			if (patrolBehavior != null)
				patrolBehavior.enabled = false;
			
			
			
			
			if (player) {
				_dir = player.position - rigidbody.position;
				// Zeroing y keeps the look rotation horizontal, so the enemy only yaws toward the
				// player.
				_dir.y = 0;
				
				transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (_dir), turnSpeed * Time.deltaTime);
				
				// The drain is per frame, not per second: at 60 fps it removes 1.8 health each
				// second.
				Global.playerHealth -= 0.03f;
				if (Global.playerHealth < 0)
				{
					Global.attack = true;
				}
					
			}   
			
			
			animation.Play(animFire.name,PlayMode.StopAll);
			// With fireRatio 5, a shot happens on the first frame at least 5 s after the previous
			// one.
			if (fireTime + fireRatio <= Time.time) {
				
				fireTime = Time.time;
				enemySound.Play();
				Fire ();
			}
				
		} else {
	        if (flame != null)
				flame.SetActive (false);
				
			if (patrolBehavior != null)
				patrolBehavior.enabled = true;
			else
	        	animation.Play(animIdle.name,PlayMode.StopAll);
		}
		
	
	}
	
	private Vector3 _dir = Vector3.zero;
	private float turnSpeed = 5.0f;
	private float Speed = 100.0f;
	
	
	void StopSound() {
		  enemySound.Stop();
	}
	
	void Fire () {
		
		
		MainGame.hitedTime = Time.time;
		
	}
}
