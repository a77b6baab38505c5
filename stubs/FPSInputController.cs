// Stand-in for Unity's standard-asset FPSInputController (not its code): the player's input, which
// the scripts only turn on and off.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
}
