/*
 * When RESETDATA is ticked, writes default values to all saved progress keys, clears menu_int.hasrecord
 * and reloads the Game1 scene.
 */
using UnityEngine;

[System.Serializable]
public class TestMode : MonoBehaviour  
{
public bool RESETDATA;

    public virtual void  Update ()
	{
		if(RESETDATA == true)
		{
			// Cleared first, so the reset runs in a single frame only.
			RESETDATA = false;
			
				PlayerPrefs.SetFloat("distanse", 0);
				PlayerPrefs.SetInt("startsimple", 0);
				PlayerPrefs.SetInt("FirstGame", 0);
				PlayerPrefs.SetInt("Coins", 0);
				PlayerPrefs.SetInt("mus1buy", 0);
				PlayerPrefs.SetInt ("mus2buy", 0);
							// The third music track starts out bought and selected, while the
							// other two start at 0.
							PlayerPrefs.SetInt ("mus3buy", 1);
				PlayerPrefs.SetInt ("mus1set", 0);
				PlayerPrefs.SetInt ("mus2set", 0);
							PlayerPrefs.SetInt ("mus3set", 1);
				PlayerPrefs.SetInt("sound", 1);
				PlayerPrefs.SetInt( "COUNTOPEN" , 0 );
				PlayerPrefs.SetFloat( "Alldistanse" , 0 );
				menu_int.hasrecord = false;
				Application.LoadLevel("Game1");
		
		
		}
	}
}
