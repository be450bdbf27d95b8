/*
 * On press, moves jost to the touch point in world space, passes that point to Scroll.offset and
 * sets Scroll.mousedown. Release clears mousedown. oneclick ignores further presses until the
 * release.
 */
using UnityEngine;

[System.Serializable]
public class nullscroll : MonoBehaviour  {
public GameObject jost;
public bool oneclick;
	
	 public virtual void OnMouseDown () {
	 if(oneclick == false){oneclick = true;
	 Vector2 pos2 = Camera.main.ScreenToWorldPoint( new Vector2(Input.mousePosition.x, Input.mousePosition.y));
	Vector3 v3 = jost.transform.position;
	v3.x = pos2.x;
	jost.transform.position = v3;
	Vector3 v4 = jost.transform.position;
	v4.y = pos2.y;
	jost.transform.position = v4;
	 // Scroll gets the same point jost was moved to.
	 Scroll.offset = pos2;
	 Scroll.mousedown = true;
	 }
	 }
	 
	 public virtual void OnMouseUp(){
		 Scroll.mousedown = false;
		 oneclick = false;
	 }
}
