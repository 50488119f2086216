/*
 * Runs one gameplay scene. On start it reads the chosen level number and saved prefs to enable
 * that level's objects, place the player at the level's spawn transform, set the kill target and
 * pick which SMG and sniper variant is owned. Each frame it polls static flags raised by weapon,
 * damage and player code, shows hit popups, adds score and gold and saves them, and calls the fail
 * or complete handler 2 seconds after those flags rise. Pause and both end handlers freeze time
 * and swap panels; Resume, Restart, NextLevel, Home and intsClose set timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LManage : MonoBehaviour {
	/// <summary>
	/// Index 0 is switched on for every level; index n is level n's object, and its transform is
	/// the player's spawn pose, so the array needs at least levelnum + 1 entries.
	/// </summary>
	public  GameObject[] Levels;
	public  GameObject Player;
	/// <summary>
	/// Indexes used here: 0 and 4 are shown during play, 1 is the pause panel, 2 the fail panel, 3
	/// the complete panel, and 5 is hidden by close_.
	/// </summary>
	public GameObject []panels;
	/// <summary>
	/// Kill target per level, read at levelnum - 1 and copied into CharacterDamage.deathcount.
	/// </summary>
	public int []enemynum;
	public GameObject Headshot, BodyShot;
	/// <summary>
	/// Static, so the values outlive scene reloads; this class only adds to them and writes them to
	/// PlayerPrefs, and never reads them back.
	/// </summary>
	public static int totalscore;
	public static int totalgold;
	/// <summary>
	/// Set true by levelcom and set back to false only by Home.
	/// </summary>
	public static bool lvlcom;
	public static int t_wolf;
	/// <summary>
	/// Reset to false on every Start and set true when a rewarded video is requested.
	/// </summary>
	public bool isreward;
	public static LManage ins;
	public  GameObject closebutton;

	// Use this for initialization
	void Start () {
		// Assigned in Start, so a script reading ins before this Start runs gets the previous
		// scene's instance or null.
		ins = this;
		t_wolf = GuiManager.count;
		isreward = false;

		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.HideBanner ();
			AdsManager.Instance.Nativealargedestroy();
		}

		// A sound pref of 2 pauses all audio and 3 unpauses it; any other value leaves
		// AudioListener.pause as it already was.
		if(PlayerPrefs.GetInt("sound",0)==2){
			AudioListener.pause = true;
		}
		if(PlayerPrefs.GetInt("sound",0)==3){
			AudioListener.pause = false;
		}

		// Each case n enables Levels[0] and Levels[n], takes the kill target from enemynum[n - 1],
		// and copies Levels[n]'s position and rotation to the player; for example levelnum 4 uses
		// Levels[4] and enemynum[3]. A value outside 1 to 15 does none of this.
		switch (GuiManager.levelnum) {
		case 1:
			Levels [0].SetActive (true);
			Levels [1].SetActive (true);
			CharacterDamage.deathcount = enemynum [0];
			Player.transform.position = Levels [1].transform.position;
			Player.transform.rotation = Levels [1].transform.rotation;
			break;

		case 2:
			Levels [0].SetActive (true);
			Levels [2].SetActive (true);
			CharacterDamage.deathcount = enemynum [1];
			Player.transform.position = Levels [2].transform.position;
			Player.transform.rotation = Levels [2].transform.rotation;
			break;

		case 3:
			Levels [0].SetActive (true);
			Levels [3].SetActive (true);
			CharacterDamage.deathcount = enemynum [2];
			Player.transform.position = Levels [3].transform.position;
			Player.transform.rotation = Levels [3].transform.rotation;
			break;

		case 4:
			Levels [0].SetActive (true);
			Levels [4].SetActive (true);
			CharacterDamage.deathcount = enemynum [3];
			Player.transform.position = Levels [4].transform.position;
			Player.transform.rotation = Levels [4].transform.rotation;
			break;

		case 5:
			Levels [0].SetActive (true);
			Levels [5].SetActive (true);
			CharacterDamage.deathcount = enemynum [4];
			Player.transform.position = Levels [5].transform.position;
			Player.transform.rotation = Levels [5].transform.rotation;
			break;

		case 6:
			Levels [0].SetActive (true);
			Levels [6].SetActive (true);
			CharacterDamage.deathcount = enemynum [5];
			Player.transform.position = Levels [6].transform.position;
			Player.transform.rotation = Levels [6].transform.rotation;
			break;

		case 7:
			Levels [0].SetActive (true);
			Levels [7].SetActive (true);
			CharacterDamage.deathcount = enemynum [6];
			Player.transform.position = Levels [7].transform.position;
			Player.transform.rotation = Levels [7].transform.rotation;
			break;

		case 8:
			Levels [0].SetActive (true);
			Levels [8].SetActive (true);
			CharacterDamage.deathcount = enemynum [7];
			Player.transform.position = Levels [8].transform.position;
			Player.transform.rotation = Levels [8].transform.rotation;
			break; 
            
		case 9:
			Levels [0].SetActive (true);
			Levels [9].SetActive (true);
			CharacterDamage.deathcount = enemynum [8];
			Player.transform.position = Levels [9].transform.position;
			Player.transform.rotation = Levels [9].transform.rotation;
			break;
            
		case 10:
			Levels [0].SetActive (true);
			Levels [10].SetActive (true);
			CharacterDamage.deathcount = enemynum [9];
			Player.transform.position = Levels [10].transform.position;
			Player.transform.rotation = Levels [10].transform.rotation;
			break;
            
		case 11:
			Levels [0].SetActive (true);
			Levels [11].SetActive (true);
			CharacterDamage.deathcount = enemynum [10];
			Player.transform.position = Levels [11].transform.position;
			Player.transform.rotation = Levels [11].transform.rotation;
			break;
            
		case 12:
			Levels [0].SetActive (true);
			Levels [12].SetActive (true);
			CharacterDamage.deathcount = enemynum [11];
			Player.transform.position = Levels [12].transform.position;
			Player.transform.rotation = Levels [12].transform.rotation;
			break;
            
		case 13:
			Levels [0].SetActive (true);
			Levels [13].SetActive (true);
			CharacterDamage.deathcount = enemynum [12];
			Player.transform.position = Levels [13].transform.position;
			Player.transform.rotation = Levels [13].transform.rotation;
			break;
            
		case 14:
			Levels [0].SetActive (true);
			Levels [14].SetActive (true);
			CharacterDamage.deathcount = enemynum [13];
			Player.transform.position = Levels [14].transform.position;
			Player.transform.rotation = Levels [14].transform.rotation;
			break;
            
		case 15:
			Levels [0].SetActive (true);
			Levels [15].SetActive (true);
			CharacterDamage.deathcount = enemynum [14];
			Player.transform.position = Levels [15].transform.position;
			Player.transform.rotation = Levels [15].transform.rotation;
			break;

		default:
			break;
		}

		// These checks are not else-if, so every block whose threshold is met runs in turn and the
		// last one wins. SMG = 4 runs the 2, 3 and 4 blocks and leaves only child 3 owned; 0 or 1
		// changes nothing, and 5 or more gives child 4. The object tagged Armoury is looked up
		// only when a block runs.
		if (PlayerPrefs.GetInt ("SMG", 0) >= 2) {
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (1).GetComponent<WeaponBehavior> ().haveWeapon = true;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (2).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (3).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (4).GetComponent<WeaponBehavior> ().haveWeapon = false;
		} 
		if (PlayerPrefs.GetInt ("SMG", 0) >= 3) {
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (1).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (2).GetComponent<WeaponBehavior> ().haveWeapon = true;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (3).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (4).GetComponent<WeaponBehavior> ().haveWeapon = false;
		} 
		if (PlayerPrefs.GetInt ("SMG", 0) >= 4){
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (1).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (2).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (3).GetComponent<WeaponBehavior> ().haveWeapon = true;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (4).GetComponent<WeaponBehavior> ().haveWeapon = false;
		}
		if (PlayerPrefs.GetInt ("SMG", 0) >= 5) {
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (1).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (2).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (3).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (4).GetComponent<WeaponBehavior> ().haveWeapon = true;
		}
		// Same scheme for the sniper over children 5 to 8: pref 2 gives child 5, 3 gives 6, 4
		// gives 7, and 5 or more gives 8.
		if (PlayerPrefs.GetInt ("Sniper", 0) >= 2) {
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (5).GetComponent<WeaponBehavior> ().haveWeapon = true;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (6).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (7).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (8).GetComponent<WeaponBehavior> ().haveWeapon = false;
		} 
		if (PlayerPrefs.GetInt ("Sniper", 0) >= 3) {
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (5).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (6).GetComponent<WeaponBehavior> ().haveWeapon = true;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (7).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (8).GetComponent<WeaponBehavior> ().haveWeapon = false;
		} 
		if (PlayerPrefs.GetInt ("Sniper", 0) >= 4){
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (5).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (6).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (7).GetComponent<WeaponBehavior> ().haveWeapon = true;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (8).GetComponent<WeaponBehavior> ().haveWeapon = false;
		}
		if (PlayerPrefs.GetInt ("Sniper", 0) >= 5) {
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (5).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (6).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (7).GetComponent<WeaponBehavior> ().haveWeapon = false;
			GameObject.FindGameObjectWithTag ("Armoury").transform.GetChild (8).GetComponent<WeaponBehavior> ().haveWeapon = true;
		}

		// Keeps the device screen from dimming or locking during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	/// <summary>
	/// Runs 2.3 seconds after a headshot popup; if a new headshot flag is already waiting, the
	/// popup stays up and the next Update restarts the timer.
	/// </summary>
	public void HeadshotClose()
	{
		if (!WeaponBehavior.HeadShot) {
			Headshot.SetActive (false);
		}
	}
    
	/// <summary>
	/// Same as HeadshotClose for the body-shot popup, on a 1 second timer.
	/// </summary>
	public void BodyshotClose()
	{
		if (!WeaponBehavior.BodyShot) {
			BodyShot.SetActive (false);
		}
	}
    

	public void Pause()
	{
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.ShowBannerAtTop ();
			AdsManager.Instance.LevelPauseddd ();
		}
		
		// Stops scaled time, which also stalls any pending Invoke such as the delayed fail or
		// complete calls.
		Time.timeScale = 0f;
		panels [0].SetActive (false);
		panels [4].SetActive (false);
		panels [1].SetActive (true);
	}

	/// <summary>
	/// Reverses Pause: restores time, shows the play panels again and clears the ads Pause showed.
	/// </summary>
	public void Resume()
	{
		Time.timeScale = 1f;
		panels [0].SetActive (true);
		panels [4].SetActive (true);
		panels [1].SetActive (false);
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.HideBanner ();
		}
	}

	public void Restart()
	{
		Application.LoadLevel (Application.loadedLevel);
		// Time.timeScale is global and is not reset by loading a scene, so it must go back to 1
		// here or the reloaded level would start frozen.
		Time.timeScale = 1f;
		
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.HideBanner ();
		}
	}

	public void NextLevel()
	{
		// Goes back to the scene named MainMenu; GuiManager.levelnum is not changed here.
		Application.LoadLevel ("MainMenu");
		Time.timeScale = 1f;
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.HideBanner ();
		}
	}

	public void Home()
	{
		// Loads build index 0, and is the only place lvlcom is cleared.
		Application.LoadLevel (0);
		Time.timeScale = 1f;
		lvlcom = false;
		
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.HideBanner ();
		}
	}

	/// <summary>
	/// Reached through the 2 second Invoke in Update after FPSPlayer.PD is raised.
	/// </summary>
	public void levelfail()
	{
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.ShowBannerAtTop ();
			AdsManager.Instance.LevelFailleddd ();
		}
	
		Time.timeScale = 0f;
		panels [0].SetActive (false);
		panels [4].SetActive (false);
		panels [2].SetActive (true);
	}

	public void levelcom()
	{
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.ShowBannerAtTop ();
			AdsManager.Instance.LevelCompleteee ();
		}
       
		lvlcom = true;
		Time.timeScale = 0f;
		panels [0].SetActive (false);
		panels [4].SetActive (false);
		panels [3].SetActive (true);

		// The "levels" pref holds the highest level completed and only rises: finishing level 3
		// when it is 5 leaves it at 5, and an unset pref reads as 0.
		if (GuiManager.levelnum > PlayerPrefs.GetInt ("levels")) {
			PlayerPrefs.SetInt ("levels", GuiManager.levelnum);
		}
	}

	/// <summary>
	/// Only restores time; panels are left as they are.
	/// </summary>
	public void intsClose()
	{
		Time.timeScale = 1f;
	}

	// Update is called once per frame
	void Update () {
		// Both flags are cleared here so one shot is never also counted as a body shot in the same
		// frame. A headshot gives 500 score and 1 gold.
		if (WeaponBehavior.HeadShot ) {
			Headshot.SetActive (true);
			WeaponBehavior.HeadShot =  false;
			WeaponBehavior.BodyShot = false;
			CancelInvoke ("HeadshotClose");
			Invoke ("HeadshotClose", 2.3f);

			totalscore += 500;
			totalgold++;
			PlayerPrefs.SetInt ("TotalScore", totalscore);
			PlayerPrefs.SetInt ("TotalGold", totalgold);
		}
		// A body shot only scores when a kill is also flagged; it gives 250 score and no gold. A
		// body-shot flag without a kill stays set until a later kill or headshot clears it.
		if(WeaponBehavior.BodyShot  && CharacterDamage.killed){
			CharacterDamage.killed =  false;
			BodyShot.SetActive (true);
			WeaponBehavior.BodyShot = false;
			WeaponBehavior.HeadShot  = false;
			totalscore += 250;
			CancelInvoke ("BodyshotClose");
			Invoke ("BodyshotClose", 1f);
			PlayerPrefs.SetInt ("TotalScore", totalscore);
			PlayerPrefs.SetInt ("TotalGold", totalgold);
		}
		// The flag is consumed at once so levelfail is scheduled only once per death; the 2 second
		// delay runs on scaled time.
		if (FPSPlayer.PD) {
			FPSPlayer.PD =  false;
			Invoke("levelfail", 2f);
		}
		if (CharacterDamage.LC) {
			CharacterDamage.LC = false;
			Invoke("levelcom",2f);
		}
	}

	/// <summary>
	/// Does not change time or panels; it only hides ads, marks the reward request and starts the
	/// rewarded video.
	/// </summary>
	public void Reward_()
	{
		
		if(PlayerPrefs.GetInt("Removeads",0)==0){
			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.HideBanner ();
		}
		
		isreward = true;
		AdsManager.Instance.Rewardedvideo1122();
	}


	public void close_()
	{
		panels [5].SetActive (false);
	}
}
