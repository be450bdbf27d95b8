/*
 * Steering: while mousedown is set, moves the player by the distance from offset to the touch
 * point in world units each frame, and makes that point the new offset. nullscroll sets both.
 */
using UnityEngine;

[System.Serializable]
public class Scroll : MonoBehaviour  {
static public Vector2 offset;
static public bool mousedown;

	public virtual void Update(){
		if(mousedown == true){
			Vector2 pos2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 v3 = transform.position;
			v3.x += pos2.x - offset.x;
			v3.y += pos2.y - offset.y;
			transform.position = v3;
			offset = pos2;
		}
	}
}
