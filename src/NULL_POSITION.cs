/*
 * Moves NULLobj left by Ball.Constant_speed while a run is on; Distanse is always -x of NULLobj.
 * A run past the saved "distanse" saves it and, unless it is the first run (RECORD.firstrec), sets
 * Record, which menu_int.BONUS reads and clears. menu_int sets big to 0 and 800.
 */
using UnityEngine;

[System.Serializable]
public class NULL_POSITION : MonoBehaviour  {
static public float Distanse;
static public float big = 800;
public bool Record;

	public virtual void Update(){
		if(menu_int.menbol == false){
			Vector3 v3 = transform.position;
			v3.x -= Ball.Constant_speed*Time.deltaTime;
			transform.position = v3;
		}
		Distanse = 0 - transform.position.x;
		if(Distanse > PlayerPrefs.GetFloat("distanse")){
			PlayerPrefs.SetFloat("distanse", Distanse);
			if(RECORD.firstrec == false) Record = true;
		}
	}
}
