/*
 * Each frame until destr is set, moves the player's x and y onto this object's position, or onto
 * targ's while targ is active, and leaves z as it is. Start hides scrollnull and loads the Game2
 * scene once FirstGame has been saved as 1.
 */
using UnityEngine;

[System.Serializable]
public class Drop : MonoBehaviour  {
public int countdrop;
public Rigidbody2D Cocon;
public Sprite drop1sp;
public SpriteRenderer coconSPR;
public GameObject colDrop2;
public GameObject player;
public Rigidbody2D playerCol;
public Animation cocAnim;
public Animation playAnim;
public AnimationClip anim;
public Transform cocTransf;
public Collider2D[] ColReset;
public Collider2D CocCol;
public GameObject targ;
public GameObject scrollnull;
public Animation interfaceobj;
public AnimationClip InterfaceAnim_in_Distanse;
public bool destr;
public GameObject help;
public GameObject camerobj;
	
	public virtual void  Start (){
		scrollnull.SetActive(false);
		// FirstGame is written as 1 by menu_int.STARTPRESSED and reset to 0 by TestMode.
		if( PlayerPrefs.GetInt("FirstGame") == 1 ){
			Application.LoadLevel("Game2");		
		}
	}
	
	public virtual void  Update (){
		if (destr == false){
			if(targ.active == false){
			// Writing x and y separately copies only those axes, so the player keeps its own z.
			Vector3 v3 = player.transform.position;
			v3.x = transform.position.x;
			player.transform.position = v3;
			Vector3 v4 = player.transform.position;
			v4.y = transform.position.y;
			player.transform.position = v4;
	} else {
			Vector3 v3 = player.transform.position;
			v3.x = targ.transform.position.x;
			player.transform.position = v3;
			Vector3 v4 = player.transform.position;
			v4.y = targ.transform.position.y;
			player.transform.position = v4;
	}
}
	}
}
