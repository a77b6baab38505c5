using System.Timers;
using UnityEngine;
using System;

public class StopAllAnimation : MonoBehaviour
{
    public AnimationClip[] attackAnimation;

    public PatrolBehavior patrolBehavior;
    private Transform target;
    private Vector3 _dir;
    private float turnSpeed = 5;
    private float speed = 100;
    private AnimationClip attackClip;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {


         if(Global.attackOnPlayer)
         {
             if (target)
             {
                 // Slerp moves a fraction of turnSpeed * deltaTime of the remaining turn each
                 // frame: about 5 * 0.016 = 0.08 at 60 fps.
                 _dir = target.position - rigidbody.position;
                 _dir.Normalize();
                 transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(_dir), turnSpeed * Time.deltaTime);
             }
             // The attackAnimation array must hold at least one clip. The clip is picked once.
             if (attackClip == null)
                 attackClip = attackAnimation[UnityEngine.Random.Range(0, attackAnimation.GetLength(0))];
             animation.CrossFade(attackClip.name, 0.2f, PlayMode.StopAll);
             if (!Global.perachute)
             {
                 // Patrol stops only once the parachute flag is off.
                 patrolBehavior.enabled = false;
             }
         }
    }
}
