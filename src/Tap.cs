/*
 * Each tap on the cocoon pushes the Cocon rigidbody in a random direction and counts toward
 * cutting its threads. Threads 1 and 2 go at count 2 and thread 3 at count 4. After six counted
 * taps, the next tap disables the last thread and destroys the tap zone. Update plays blackSoild
 * once, when menbol first turns false.
 */
using UnityEngine;

[System.Serializable]
public class Tap : MonoBehaviour  {
public int countclick;
public Rigidbody2D Cocon;
public float tapForce;
public DistanceJoint2D thread;
public DistanceJoint2D thread1;
public DistanceJoint2D thread2;
public DistanceJoint2D thread3;
public GameObject tapzone;
public Animation blackSoild;
public bool playanim;
	
	public virtual void  Update (){
		if(menu_int.menbol == false && playanim == false){
			playanim = true;
		blackSoild.Play();
		}
	}
	
    public virtual void OnMouseDown (){
	if(countclick<=5){
	// A tap made while blackSoild is playing still pushes the cocoon but is not counted.
	if(blackSoild.isPlaying == false){countclick +=1;}
     Cocon.AddForce(new Vector2(Random.Range(-tapForce, tapForce),Random.Range(-tapForce, tapForce)));
	}else{
		thread.enabled = false;
		Destroy(tapzone);	
		}
		if(countclick == 2){
		thread1.enabled = false;
		thread2.enabled = false;
		} else if(countclick == 4){
		thread3.enabled = false;	
		}
    }
}
