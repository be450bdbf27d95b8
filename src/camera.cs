/*
 * Turns this object around z and plays effects at random times during play. TIME picks tupe 1 or 2
 * and sets time after a random delay. Update then plays tupe2anim for 2, or RotAmim for 1 when it
 * is idle, and restarts TIME. While menbol is true, RotAmim stops and RESETROT runs. Outside the
 * tupe 2 branch, speed is written as the z angle every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camera : MonoBehaviour
{
	public float frequency1;
	public float frequency2;
	public bool time;
	public Animation RotAmim;
	public float speed;
	public float saverot;
	public bool make;
	public int tupe ;
	public Animation persanim;
	public AnimationClip tupe2anim;
	public bool drop ;
	public bool resetting;
	
	public virtual void Start (){
		// With drop set, the first timer is not started here.
		if(drop == false) StartCoroutine(TIME());	
	}
	
	public virtual void Update(){
		
		if(tupe == 2 && time == true && menu_int.menbol == false ){
			time = false;
		StartCoroutine(TIME());
		persanim.clip = tupe2anim;
		persanim.Play();
		} 
		else{
		if(RotAmim.isPlaying == false && tupe == 1 && time == true && menu_int.menbol == false){
				make = false;
				time = false;
			StartCoroutine(TIME());
			RotAmim.Play();
		}else if(menu_int.menbol == true){
			saverot = speed;
			RotAmim.Stop();
			speed =saverot;
			if(resetting == false) StartCoroutine(RESETROT());
			if(time == true){
				time = false;
				StartCoroutine(TIME());
			}
		}
		Vector3 euler = transform.eulerAngles;
		euler.z = speed;
		transform.eulerAngles = euler;		
	}
	}
	
	
	public virtual IEnumerator RESETROT () 
	{
		resetting = true;
		// Adds 0.1 degrees per frame until 360 or until make turns true. From 0 that takes 3600
		// frames, about a minute at 60 fps.
		while ( speed < 360  && make == false){
			  speed +=0.1f ;
			yield return null;
		}
		 speed = 0;
         make = true;
		 resetting = false;
	 }
	
	 public virtual IEnumerator TIME () 
	{
			// tupe is chosen before the wait and read by Update once time is set.
			tupe = Random.Range(1,3);
			yield return new WaitForSeconds  (Random.Range(frequency1, frequency2));
        time = true;
	}
	
}
