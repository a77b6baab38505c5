/*
 * Each frame casts a ray along the object's local down axis and, once it hits a collider tagged
 * terrainTag, destroys the parachot object and then this component so the check stops.
 */
using UnityEngine;

public class RemoveParachot : MonoBehaviour
{

    public GameObject parachot;

    float distToGround;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (IsGrounded() && parachot != null)
        {
            Destroy(parachot);
            Destroy(this);
        }
    }
    public string terrainTag = "scene";
    public float distanceFromGround = 0.4f;

    bool IsGrounded()
    {
        RaycastHit hit;
        Vector3 direction = transform.TransformDirection(-Vector3.up);

        // distToGround is never set, so the reach is distanceFromGround alone, 0.4 by default.
        bool result = Physics.Raycast(transform.position, direction, out hit, distToGround + distanceFromGround);
        if (result && hit.collider.tag == terrainTag)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
