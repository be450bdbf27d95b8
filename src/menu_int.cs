/*
 * Runs the game's menu flow: start, pause and resume with gradual time-scale changes, game over,
 * quit to menu and restart, with totals kept in PlayerPrefs. The static menbol is true while the
 * menu is up, and Tap, text_in_game and camera act only when it is false. The static hasrecord marks a
 * player who already has a record. Game over, restart and quit each send RETURNPOSITION to every
 * object tagged ThornParent or Coins. Restart and quit also move NULLobj to x=0 and zero every
 * SpawnCactus spawndist. BONUS and RESTART add Ball.Coinsamount to the saved Coins and zero it,
 * while GAMEOUTYES zeroes it without saving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class menu_int : MonoBehaviour  {
public Text Logotextobj;
public Text recordtextobj;
public Text Lasttextobj;
public Button starttextobj;
public Text distansetextobj;
public Image restartimageobj;
public Image pauseimageobj;
public Sprite pausesp;
public Sprite playsp;
  static  public bool menbol = true;
public GameObject Player;
public GameObject []ThornArray;
public GameObject NULLobj;
public bool pause;
public AnimationClip InterfaceAnim_in;
public AnimationClip InterfaceAnim_in_FirstGame;
public AnimationClip InterfaceAnim_out;
public Animation interfaceobj;
public AnimationClip InterfaceSHOP_in;
public AnimationClip InterfaceDEAD_in;
public Text Coinstext;
public GameObject reclama;
public Image backdeadui;
public GameObject backuideadobj;
public GameObject record_ui_text;
public GameObject record_ui_int;
public GameObject []SpawnArray;
public GameObject realytext;
public GameObject menutext;
public Light lightobj;
static public bool hasrecord;
public GameObject GooglePlayAssessment;

public virtual void  Awake (){
	// Time-based waits below assume this frame-rate cap.
	Application.targetFrameRate = 60;
	menbol = true;
	//RECORD
	if (PlayerPrefs.GetInt("startsimple") == 1) {
		// startsimple becomes 1 after the first game over. From then on Awake shows the saved best
		// and sets hasrecord, which makes STARTPRESSED send LIGHTUP.
		hasrecord = true;
	recordtextobj.text = "Рекорд: "+PlayerPrefs.GetFloat("distanse");
		RECORD.firstrec = false;}	
	//RECORD
	else {
		recordtextobj.text = string.Empty;
		RECORD.firstrec = true;}
		Lasttextobj.text = string.Empty;
}
//Press to START BUTTON
	 public virtual IEnumerator STARTPRESSED(){
		menbol = false;
	starttextobj.enabled = false;
	//ANIMATION START
	if(PlayerPrefs.GetInt("FirstGame") == 1){
		interfaceobj.clip = InterfaceAnim_in;
		} else
		{
		interfaceobj.clip = InterfaceAnim_in_FirstGame;
		PlayerPrefs.SetInt("FirstGame", 1);
		}
	interfaceobj.Play();
	//ANIMATION START
	//BALL MOVMENT START
	Ball.SpeedUp = true;
	Player.SendMessage("SPEEDUP");
	if(hasrecord == true)
	{
		yield return new WaitForSeconds (3);
		Player.SendMessage("LIGHTUP");
	}	//BALL MOVMENT STAR
	}
	//Press to START BUTTON
	
	
	//DEAD
	public virtual void GAMEOVER (){
		// RESET DISTANASE
		NULL_POSITION.big = 800;
		// ANIMATION UI
		backuideadobj.SendMessage("DEADSTARTUI");
		// RECORD
		BONUS();
		// SCORE
		 PlayerPrefs.SetFloat("Alldistanse", NULL_POSITION.Distanse + PlayerPrefs.GetFloat("Alldistanse"));
		// RECORD PROGRAMMA
		if (PlayerPrefs.GetInt("startsimple") == 0 ){
		// Only the first finished run sets startsimple, which switches Awake to showing the
		// record.
		PlayerPrefs.SetInt("startsimple", 1);
		RECORD.firstrec = false;
				}
		// RESETTING CACTUS
		 ThornArray = GameObject.FindGameObjectsWithTag("ThornParent");
		foreach (GameObject ua in ThornArray)
		{
		ua.BroadcastMessage("RETURNPOSITION");		
		}
		GameObject[] CoinsArray = GameObject.FindGameObjectsWithTag("Coins");
		foreach (GameObject ub in CoinsArray)
		{
		ub.BroadcastMessage("RETURNPOSITION");		
		}
		// RECORD
		if(NULL_POSITION.Distanse >= PlayerPrefs.GetFloat("distanse")){
		recordtextobj.text = "Рекорд: "+PlayerPrefs.GetFloat("distanse");
		Lasttextobj.text = "Последний: рекорд";
		}
		 else Lasttextobj.text = "Последний: "+NULL_POSITION.Distanse;
		// ANIMATION
		 starttextobj.enabled = true;
		// The backdrop fade runs only while menbol stays true.
		StartCoroutine(BACKALF ());
	}
	
	
	
	//SHOP
	public virtual void SHOP(){
		// Hides the reclama object before playing the shop clip.
		reclama.SetActive(false);
		interfaceobj.clip = InterfaceSHOP_in;
		interfaceobj.Play();
	}	
	
	//RESTART
	public virtual IEnumerator RESTART(){
	// big is 0 while NULLobj moves back to x=0, then 800 again, the same value GAMEOVER and
	// GAMEOUTYES leave.
	NULL_POSITION.big = 0;
	Vector3 v3 = NULLobj.transform.position;
	v3.x = 0;
	NULLobj.transform.position = v3;
	foreach (GameObject ub in SpawnArray)
		{
		ub.GetComponent<SpawnCactus>().spawndist = 0;	
		}	
		NULL_POSITION.big = 800;
		Ball.SpeedUp = false;
		Ball.Constant_speed = 3;
		Ball.SpeedUp = true;
		Player.SendMessage("SPEEDUP");
	// Coins from the run are added to the saved total before the counter is cleared.
	PlayerPrefs.SetInt ("Coins" , Ball.Coinsamount + PlayerPrefs.GetInt("Coins"));
	Ball.Coinsamount = 0;
	ThornArray = GameObject.FindGameObjectsWithTag("ThornParent");
		foreach (GameObject ua in ThornArray)
		{
		ua.BroadcastMessage("RETURNPOSITION");		
		}
		GameObject[] CoinsArray = GameObject.FindGameObjectsWithTag("Coins");
		foreach (GameObject ub in CoinsArray)
		{
		ub.BroadcastMessage("RETURNPOSITION");		
		}
		starttextobj.enabled = true;
		// LIGHTUP waits 3 seconds of scaled time.
		yield return new WaitForSeconds (3);
		Player.SendMessage("LIGHTUP");
	}
	
	
	//// on/off in game
	public virtual void PAUSE(){
		Debug.Log(PlayerPrefs.GetInt("COUNTOPEN") );
		// pause is true while a run is active. The first branch leaves the menu and raises
		// timeScale, and the second shows the menu and lowers timeScale nearly to zero.
		if(pause == false){
				menutext.SetActive(false);
			menbol = false;
			pause = true;
			pauseimageobj.sprite = pausesp;
			StartCoroutine(TIMESCALEUP());
		} else {
				menutext.SetActive(true);
			menbol = true;
			pause = false;
			pauseimageobj.sprite = playsp;
			StartCoroutine(TIMESCALEDOWN());
			// COUNTOPEN is raised on each quit. At 5, returning to the menu shows the rating panel
			// and resets the count.
			if(PlayerPrefs.GetInt("COUNTOPEN") == 5)
		{
		GooglePlayAssessment.SetActive(true);
		PlayerPrefs.SetInt( "COUNTOPEN" , 0 );
		}
		}
	}
	//// on/off in game
	
		//// GAME OUT
	public virtual void GAMEOUT(){
		realytext.SetActive(true);
	}
	public virtual void GAMEOUTYES()
	{	
		// Quits to the menu without saving the run's coins. Obstacles, coins, NULLobj and the
		// spawners are reset, then the out clip plays.
		Ball.SpeedUp = false;
		Ball.Constant_speed = 3;
		Player.SendMessage("SPEEDUP");
		Ball.Coinsamount = 0;	
		ThornArray = GameObject.FindGameObjectsWithTag("ThornParent");
		foreach (GameObject ua in ThornArray)
		{
		ua.BroadcastMessage("RETURNPOSITION");		
		}
		GameObject[] CoinsArray = GameObject.FindGameObjectsWithTag("Coins");
		foreach (GameObject ub in CoinsArray)
		{
		ub.BroadcastMessage("RETURNPOSITION");		
		}
		realytext.SetActive(false);
		menutext.SetActive(false);
		Vector3 v3 = NULLobj.transform.position;
		v3.x = 0;
		NULLobj.transform.position = v3;
		foreach (GameObject ub in SpawnArray)
		{
		ub.GetComponent<SpawnCactus>().spawndist = 0;	
		}
		
		interfaceobj.clip = InterfaceAnim_out;
		interfaceobj.Play();
		NULL_POSITION.big = 800;
		starttextobj.enabled = true;
		// TIMESCALEUP loops only while pause is true, so pause is set before it starts.
		pause = true;
		StartCoroutine(TIMESCALEUP());
	}
	public virtual void GAMEOUTNO(){
		realytext.SetActive(false);
	}
		public virtual IEnumerator returncount(){
		// Moves NULLobj toward x=0 by one eleventh of Distanse every 0.1 seconds. For example,
		// Distanse 110 gives steps of 10, so from x=-110 it takes about 11 steps. x is then set to
		// exactly 0 to undo any overshoot.
		float retdis = NULL_POSITION.Distanse/11;
		 while(NULLobj.transform.position.x < 0)
		{
			Vector3 v3 = NULLobj.transform.position;
			v3.x += retdis;
			NULLobj.transform.position = v3;
			yield return new WaitForSeconds(0.1f);
		}
		 Vector3 v4 = NULLobj.transform.position;
		 v4.x = 0;
		 NULLobj.transform.position = v4;
		
	}
	
	
	//// BLACK SOILD IM GAME
	public virtual IEnumerator BACKALF(){
		// Raises alpha by 0.01 per step, so from 0 it reaches 0.6 in about 60 steps.
		while(backdeadui.color.a < 0.6f && menbol == true){
			Color color = backdeadui.color;
			color.a += 0.01f;
			backdeadui.color = color;
			yield return new WaitForSeconds(0.0083f);
		}
	}
	//// BLACK SOILD IM GAME
	
	//// TIMESCALE
	public virtual IEnumerator TIMESCALEUP(){
		// Adds 0.1 every 0.01 seconds of scaled time. At a low scale each wait lasts longer in
		// real time, so the first steps are the slowest. From 0.000001, ten steps end at or just
		// above 1.
		while(Time.timeScale < 1 && pause == true)
		{
			Time.timeScale += 0.1f;
			yield return new WaitForSeconds(0.01f);
		}
	    
	}
	public virtual IEnumerator TIMESCALEDOWN(){
		// Lowers timeScale by 0.1 until it is at or below 0.01, then sets it to 0.000001 so it
		// stays positive.
		while(Time.timeScale > 0.01f && pause == false)
		{
			Time.timeScale -= 0.1f;
			yield return new WaitForSeconds(0.01f);
		}
		Time.timeScale = 0.000001f;
	    
	}
	//// TIMESCALE
	
	
	//// CONTROL ALL START IN GAME
	public virtual void BONUS(){
		// Plays the death clip and shows either the record label or the number panel, depending on
		// NULL_POSITION.Record. It then shows and saves the run's coins and clears Record for the
		// next run.
		//// ANIM START 
		interfaceobj.clip = InterfaceDEAD_in;
		interfaceobj.Play();
		//// ANIM START
		/// RECORD TEXT
		if(NULLobj.GetComponent<NULL_POSITION>().Record == true)
		{
			record_ui_text.SetActive(true);
			record_ui_int.SetActive(false);
		} else {record_ui_text.SetActive(false);
			record_ui_int.SetActive(true);}
		/// RECORD TEXT
		Coinstext.text = Ball.Coinsamount + "";
		PlayerPrefs.SetInt ("Coins" , Ball.Coinsamount + PlayerPrefs.GetInt("Coins"));
		Ball.Coinsamount = 0;
		NULLobj.GetComponent<NULL_POSITION>().Record = false;
	}
	//// CONTROL ALL START IN GAME
	
	// OnApplication quit exit
	public virtual void OnApplicationQuit(){
	// Counts quits in a cycle from 0 to 5, going back to 0 on the quit after reaching 5.
	if( PlayerPrefs.GetInt("COUNTOPEN") == 5 )
	{
		PlayerPrefs.SetInt( "COUNTOPEN" , 0 ); 
	} else PlayerPrefs.SetInt( "COUNTOPEN" , PlayerPrefs.GetInt("COUNTOPEN") + 1 );
	}
	// OnApplication quit exit
}
