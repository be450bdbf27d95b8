/*
 * On backuideadobj: DEADSTARTUI plays the death screen's Animation.
 */
using UnityEngine;

[System.Serializable]
public class DeadStartUI : MonoBehaviour  {

	public virtual void DEADSTARTUI(){
		GetComponent<Animation>().Play();
	}
}
