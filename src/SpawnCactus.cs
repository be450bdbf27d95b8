/*
 * Spawns one of two obstacle prefabs at this object's x and z and a random height, once a random
 * delay has passed and NULLobj has moved far enough from the last spawn point. The TIME coroutine
 * sets time after the delay, Update uses it up, and menu_int sets spawndist back to 0 on restart
 * and quit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnCactus : MonoBehaviour  {
public float frequency1;
public float frequency2;

public GameObject object1;
public GameObject object2;
public float heightup1;
public float heihgtdown1;
public float heightup2;
public float heihgtdown2;
public bool nearobj;
public bool time;
public int tupe ;

public float criticalDistans;
public GameObject NULLobj;
public float spawndist;	
	public virtual void  Start (){
		StartCoroutine(TIME());
	}
	public virtual void  Update (){
		// Spawns when NULLobj.x - spawndist + criticalDistans <= 0. For example, with spawndist 0
		// and criticalDistans 10, it spawns once NULLobj.x reaches -10, and that x becomes the new
		// spawndist.
		if (!(NULLobj.transform.position.x -spawndist+criticalDistans>0) && time == true)
		{spawndist=NULLobj.transform.position.x;
         time = false;
	 	 // The integer Random.Range excludes its max, so tupe is 1 or 2.
	 	 tupe = Random.Range(1,3);
		  if (tupe == 1) Instantiate ( object1,new Vector3(transform.position.x,Random.Range(heihgtdown1, heightup1),transform.position.z ),Quaternion.identity);
	   	   else {Instantiate ( object2,new Vector3(transform.position.x,Random.Range(heihgtdown2, heightup2),transform.position.z ),Quaternion.identity);}
	 	 // The timer restarts only after a spawn, so at most one delay is pending.
	 	 StartCoroutine(TIME());
		}
	}
	  public virtual IEnumerator  TIME (){
		yield return new WaitForSeconds  (Random.Range(frequency1, frequency2));
        time = true;
	}
}
