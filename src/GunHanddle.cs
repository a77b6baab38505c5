/*
 * Shows one gun of the guns array at a time: SwitchGun stores the index, deactivates every gun and
 * then activates that one.
 */
using UnityEngine;

public class GunHanddle : MonoBehaviour {

	public GameObject[] guns;
	private int currentGun = 0;

	public void SwitchGun (int index)
	{
		currentGun = index;
		HideAllGuns ();
		showGuns ();
	}

	public void HideAllGuns ()
	{
		foreach (GameObject gun in guns) {
			gun.SetActive (false);
		}
	}

	public void showGuns ()
	{
		guns [currentGun].SetActive (true);
	}
}
