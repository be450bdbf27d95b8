/*
 * Shows random hint texts during play. Once menbol turns false, TIME waits a random delay, shows a
 * random TEXT entry with anim and waits 8 seconds. It then starts another round while play
 * continues, or clears work so Update starts it on the next run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class text_in_game : MonoBehaviour  
{
public Text textobj;
public string []TEXT;
public Animation anim;
public float timemin;
public float timemax;
public bool timeout;
public bool work;

	
	public virtual void Update(){
		if (menu_int.menbol == false && work == false){
			work = true;
			StartCoroutine(TIME());
		}
	}
	
	 public virtual IEnumerator TIME()
	{
		timeout = false;
			// The float Random.Range includes both ends, so timemin 5 and timemax 10 give a delay
			// of 5 to 11 seconds.
			yield return new WaitForSeconds(Random.Range(timemin, timemax+1));
			// The integer Random.Range excludes TEXT.Length, so the index is in range.
			textobj.text = TEXT[Random.Range(0,TEXT.Length)];
			anim.Play();
		yield return new WaitForSeconds(8);
			timeout = true;	
			if(menu_int.menbol == false){
				BOX();
				work = true;
			}
			else work = false;	
	}
	 public virtual void BOX()
	{
		StartCoroutine(TIME());
	}
}
