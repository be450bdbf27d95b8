/*
 * The player. SPEEDUP raises Constant_speed by 0.1 each second of scaled time while SpeedUp is
 * true; a later SPEEDUP ends the loop of the one before, so RESTART leaves a single loop. LIGHTUP
 * switches on the player's Light. A Coins contact counts one coin and switches that coin's
 * collider off until RETURNPOSITION; a ThornParent contact during a run ends it through
 * menu_int.GAMEOVER.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ball : MonoBehaviour  {
static public bool SpeedUp;
static public float Constant_speed = 3;
static public int Coinsamount;
public menu_int menu;
int speedloop;

	public virtual IEnumerator SPEEDUP(){
		int loop = ++speedloop;
		while(SpeedUp == true && loop == speedloop){
			yield return new WaitForSeconds(1);
			if(SpeedUp == true && loop == speedloop) Constant_speed += 0.1f;
		}
	}
	
	public virtual void LIGHTUP(){
		GetComponent<Light>().enabled = true;
	}
	
	public virtual void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Coins"){
			other.enabled = false;
			Coinsamount += 1;
		} else if(other.tag == "ThornParent" && menu_int.menbol == false){
			menu_int.menbol = true;
			menu.GAMEOVER();
		}
	}
}
