/*
 * On obstacles and coins: keeps the position its object had when it woke, and RETURNPOSITION puts
 * the object back there and switches its collider on, so a taken coin counts again.
 */
using UnityEngine;

[System.Serializable]
public class ReturnPosition : MonoBehaviour  {
public Vector3 startposition;

	public virtual void Awake(){
		startposition = transform.position;
	}
	
	public virtual void RETURNPOSITION(){
		transform.position = startposition;
		GetComponent<Collider2D>().enabled = true;
	}
}
