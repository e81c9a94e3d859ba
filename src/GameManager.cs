/*
 * Runs one race scene. On start it shows the swimmer model picked in the menu and draws three
 * random rival names. After a 13-second intro, animation switches from the pool camera to five
 * race cameras. UI buttons call Buttonargs with a string name to steer the player, cycle camera
 * views, pause, resume or leave the scene. LevelComplete and LevelFailed fill a results panel with
 * names and three times read from Timer.ins, and a completed race adds a reward to the "Points"
 * preference chosen by Racer.counter and MainMenu.currentlevel.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {
	
	public GameObject player;
	/// <summary>
	/// Target transforms for camera views 1, 2 and 3; Update reads entries 0 to 4 of the chosen
	/// array, one per entry of myCam, so each array needs at least five entries.
	/// </summary>
	public Transform[] p1;
	public Transform[] p2;
	public Transform[] p3;
	
	public GameObject poolcam;
	/// <summary>
	/// Five race cameras, indexed 0 to 4 in Update and animation; they are switched on by animation
	/// when the intro ends.
	/// </summary>
	public GameObject[] myCam;
	/// <summary>
	/// Camera view selector: 0 leaves the cameras in place and only enables them, while 1 to 3 pick
	/// p1 to p3; the "cam" button advances it.
	/// </summary>
	public int posindex;
	/// <summary>
	/// Assigned in Start, so other scripts can reach it only after this Start has run.
	/// </summary>
	public static GameManager instance;
	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;
	public GameObject HUD;
	public GameObject levelPausePanel;
	public GameObject instructionpanle;
	public GameObject loadingPanel;
	public string[] names;
	/// <summary>
	/// Indices into names for the three result rows, each in 0 to 11; they are drawn independently,
	/// so two rows may show the same name.
	/// </summary>
	public int r1;
	public int r2;
	public int r3;
	
	//Complete Panel
	
	public Text nameText1;
	public Text nameText2;
	public Text nameText3;
	public Text timerText1;
	public Text timerText2;
	public Text timerText3;


	
	//Failed Panel
	
	
	public Text nametextf1;
	public Text nametextf2;
	public Text nametextf3;
	public Text timerTextf1;
	public Text timerTextf2;
	public Text timerTextf3;
	
	
	public Text rewardText;
	
	
	public Text rewardtextf;
	
	public Text reactText;
	public Text ReactTextf;
	/// <summary>
	/// Scene build index that load opens; set by the "restart" and "home" buttons just before load
	/// is scheduled.
	/// </summary>
	private int index;
	
	public AudioSource swimsound;
	public AudioSource crowdsound;
	public AudioSource whistlesound;
	public AudioSource completesound;
	public AudioSource failedsound;
	
	
	public GameObject PlayerSelect;

	public GameObject[] particle;

	/// <summary>
	/// Static, so it survives the scene change: Start clears it, load1 sets it just before
	/// returning to the menu, and MainMenu.Start reads it to open the level list directly.
	/// </summary>
	public static bool openLevelSelection=false;
	
	void Start(){
		
		instance=this;

		// The child at position MainMenu.currentPlayer matches the model index chosen in the menu,
		// so PlayerSelect needs at least as many children as the menu has models.
		PlayerSelect.transform.GetChild (MainMenu.currentPlayer).gameObject.SetActive (true);


		openLevelSelection=false;
		// Particles stay hidden during the intro; animation turns the same five back on.
		particle [0].SetActive (false);
		particle [1].SetActive (false);
		particle [2].SetActive (false);
		particle [3].SetActive (false);
		particle [4].SetActive (false);


		// Invoke counts scaled time, so pausing during the intro also delays the switch to the
		// race cameras.
		Invoke ("animation",13.0f);
		

		// Looked up by tag; Buttonargs expects this object to carry a PlayerSwimmer component.
		player = GameObject.FindGameObjectWithTag ("Player"); 
		posindex = 0;
		
		// The integer overload of Random.Range excludes the upper bound, giving 0 to 11, so names
		// must hold at least 12 entries.
		r1 = Random.Range (0, 12);
		r2 = Random.Range (0, 12);
		r3 = Random.Range (0, 12);

		//soundonoff
		AudioListener.pause =!MainMenu.soundonoff;

		

		AdsManager.Instance.Nativealargedestroy ();
		AdsManager.Instance.ShowBannerAtTopLeft ();
	}
	
	
	
	void Update () {
		// Once PlayerSwimmer.isPlayerReached is true, camera placement stops changing.
		if(!PlayerSwimmer.isPlayerReached){
			if (posindex == 1) {
				// A t of 1 makes Lerp return the target, so each camera jumps to its view
				// transform every frame instead of easing toward it.
				myCam [0].transform.position = Vector3.Lerp (myCam [0].transform.position, p1 [0].transform.position, 1f);
				myCam [0].transform.rotation = Quaternion.Lerp (myCam [0].transform.rotation, p1 [0].transform.rotation, 1f);
				
				
				myCam [1].transform.position = Vector3.Lerp (myCam [1].transform.position, p1 [1].transform.position, 1f);
				myCam [1].transform.rotation = Quaternion.Lerp (myCam [1].transform.rotation, p1 [1].transform.rotation, 1f);
				
				myCam [2].transform.position = Vector3.Lerp (myCam [2].transform.position, p1 [2].transform.position, 1f);
				myCam [2].transform.rotation = Quaternion.Lerp (myCam [2].transform.rotation, p1 [2].transform.rotation, 1f);
				
				myCam [3].transform.position = Vector3.Lerp (myCam [3].transform.position, p1 [3].transform.position, 1f);
				myCam [3].transform.rotation = Quaternion.Lerp (myCam [3].transform.rotation, p1 [3].transform.rotation, 1f);
				
				myCam [4].transform.position = Vector3.Lerp (myCam [4].transform.position, p1 [4].transform.position, 1f);
				myCam [4].transform.rotation = Quaternion.Lerp (myCam [4].transform.rotation, p1 [4].transform.rotation, 1f);
				
			
		} else if (posindex == 2) {
				myCam [0].transform.position = Vector3.Lerp (myCam [0].transform.position, p2 [0].transform.position, 1f);
				myCam [0].transform.rotation = Quaternion.Lerp (myCam [0].transform.rotation, p2 [0].transform.rotation, 1f);
				
				myCam [1].transform.position = Vector3.Lerp (myCam [1].transform.position, p2 [1].transform.position, 1f);
				myCam [1].transform.rotation = Quaternion.Lerp (myCam [1].transform.rotation, p2 [1].transform.rotation, 1f);
				
				myCam [2].transform.position = Vector3.Lerp (myCam [2].transform.position, p2 [2].transform.position, 1f);
				myCam [2].transform.rotation = Quaternion.Lerp (myCam [2].transform.rotation, p2 [2].transform.rotation, 1f);
				
				myCam [3].transform.position = Vector3.Lerp (myCam [3].transform.position, p2 [3].transform.position, 1f);
				myCam [3].transform.rotation = Quaternion.Lerp (myCam [3].transform.rotation, p2 [3].transform.rotation, 1f);
				
				myCam [4].transform.position = Vector3.Lerp (myCam [4].transform.position, p2 [4].transform.position, 1f);
				myCam [4].transform.rotation = Quaternion.Lerp (myCam [4].transform.rotation, p2 [4].transform.rotation, 1f);
				
				
			} else if (posindex == 3) {
				myCam [0].transform.position = Vector3.Lerp (myCam [0].transform.position, p3 [0].transform.position, 1f);
				myCam [0].transform.rotation = Quaternion.Lerp (myCam [0].transform.rotation, p3 [0].transform.rotation, 1f);
				
				myCam [1].transform.position = Vector3.Lerp (myCam [1].transform.position, p3 [1].transform.position, 1f);
				myCam [1].transform.rotation = Quaternion.Lerp (myCam [1].transform.rotation, p3 [1].transform.rotation, 1f);
				
				myCam [2].transform.position = Vector3.Lerp (myCam [2].transform.position, p3 [2].transform.position, 1f);
				myCam [2].transform.rotation = Quaternion.Lerp (myCam [2].transform.rotation, p3 [2].transform.rotation, 1f);
				
				myCam [3].transform.position = Vector3.Lerp (myCam [3].transform.position, p3 [3].transform.position, 1f);
				myCam [3].transform.rotation = Quaternion.Lerp (myCam [3].transform.rotation, p3 [3].transform.rotation, 1f);
				
				myCam [4].transform.position = Vector3.Lerp (myCam [4].transform.position, p3 [4].transform.position, 1f);
				myCam [4].transform.rotation = Quaternion.Lerp (myCam [4].transform.rotation, p3 [4].transform.rotation, 1f);
				
				
			} else {
				
				
				
				
				// View 0 only re-enables the Camera components; positions stay wherever the last
				// view left them.
				myCam [0].GetComponent<Camera> ().enabled = true;
				
				myCam [1].GetComponent<Camera> ().enabled = true;
				
				myCam [2].GetComponent<Camera> ().enabled = true;
				
				myCam [3].GetComponent<Camera> ().enabled = true;
				
				myCam [4].GetComponent<Camera> ().enabled = true;
				
				
			}
		}
	}
	
	
	public  void Buttonargs(string btnname){
		
		// Steering is ignored once PlayerSwimmer.stamina is 0 or below; the other buttons are not
		// gated on stamina.
		if (btnname == "left" && PlayerSwimmer.stamina>0)  {
			player.GetComponent<PlayerSwimmer> ().isLeft ();
		} else if (btnname == "right" && PlayerSwimmer.stamina>0) {
			player.GetComponent<PlayerSwimmer> ().isRight ();
		} else if (btnname == "cam") {
			// Cycles 0, 1, 2, 3, then back to 0.
			posindex++;
			if (posindex > 3) {
				posindex = 0;
			}
		} else if (btnname == "Pause") {

			// Freezing scaled time stops the race; "resume", "backtogame", "restart", "home" and
			// "continue" each set it back to 1.
			Time.timeScale=0f;

			HUD.SetActive(false);

			levelPausePanel.SetActive(true);

			swimsound.Stop ();
			crowdsound.Stop ();
			AdsManager.Instance.ShowBannerAtTopLeft ();
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp ();
			}else if(btnname=="instruction"){
			
			HUD.SetActive(false);

			instructionpanle.SetActive(true);
				Time.timeScale=0f;
			}else if(btnname=="backtogame"){

		
			Time.timeScale=1f;
			HUD.SetActive(true);
			instructionpanle.SetActive(false);
				}else if (btnname == "resume") {
			
			Time.timeScale=1f;
			
			HUD.SetActive(true);
			
			levelPausePanel.SetActive(false);
			// Play restarts both loops from the beginning rather than from where Stop left them.
			swimsound.Play ();
			crowdsound.Play ();
			AdsManager.Instance.Nativealargedestroy ();
		} else if (btnname == "restart") {
			
			// timeScale is global and carries into the next scene, so it is reset before the
			// reload.
			Time.timeScale=1f;
			
			index=Application.loadedLevel;
			Invoke ("load",0.0f);
			
		} else if (btnname == "home") {
			// Build index 0 opens after one second, leaving the loading panel visible in the
			// meantime.
			index=0;

			Time.timeScale=1f;
			
			loadingPanel.SetActive(true);
			
			Invoke ("load",1.0f);
		} else if (btnname == "continue") {
			index=0;
			
			Time.timeScale=1f;
			
			// load1 opens the scene one build index earlier and flags the level list to reopen.
			Invoke ("load1",1.0f);
			
		}
		
		
	}
	
	
	
	public void LevelComplete() {
		
		swimsound.Stop ();
		crowdsound.Stop ();
		
		// The panel check makes repeat calls only stop the sounds, so points are added at most
		// once per race.
		if (!levelCompletePanel.activeSelf) {
			
			
			completesound.Play();
			
			HUD.SetActive(false);
			levelCompletePanel.SetActive(true);
			
			/*players*/
			
			
			nameText1.text = names [r1];
			nameText2.text = names [r2];
			nameText3.text = names [r3];
			
			
			
			
			
			// Example: a finaltime1 of 75.5 gives minutes "1" and seconds "15.50", shown as "1 :
			// 15.50".
			string minutes = ((int)Timer.ins.finaltime1 / 60).ToString();
			string seconds = (Timer.ins.finaltime1 % 60).ToString("f2");
			timerText1.text =  minutes + " : " + (seconds); 
			
			
			minutes = ((int)Timer.ins.finaltime2 / 60).ToString();
			seconds = (Timer.ins.finaltime2 % 60).ToString("f2");
			timerText2.text =  minutes + " : " + (seconds);
			
			minutes = ((int)Timer.ins.finaltime3 / 60).ToString();
			seconds = (Timer.ins.finaltime3 % 60).ToString("f2");
			timerText3.text =  minutes + " : " + (seconds);
			
			
			
			// Counter values 0, 1 and 2 each pick a reward tier and copy the matching time row
			// into reactText.
			if(Racer.counter==0){
				
				// Level 1 pays 100, level 2 pays 150, and any other level pays 200; for example,
				// currentlevel 2 adds 150 to "Points".
				int a=MainMenu.currentlevel==1? 100:MainMenu.currentlevel==2? 150:200;
				PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+a);
				
				reactText.text=timerText1.text;
				rewardText.text=a.ToString();
				
			}else if(Racer.counter==1){
				
				int a=MainMenu.currentlevel==1? 75:MainMenu.currentlevel==2? 100:150;
				PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+a);
				reactText.text=timerText2.text;
				rewardText.text=a.ToString();
				
				
				
			}else if(Racer.counter==2){
				
				int a=MainMenu.currentlevel==1? 50:MainMenu.currentlevel==2? 75:100;
				PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")+a);
				reactText.text=timerText3.text;
				
				rewardText.text=a.ToString();
			}else if(Racer.counter>2){
				rewardText.text="0";
				
			}
			
			AdsManager.Instance.ShowSmartBannerAtTop ();
			AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial ();
			
		}
	}
	
	
	public void LevelFailed() {
		
		swimsound.Stop ();
		crowdsound.Stop ();
		
		
		// The same guard as LevelComplete; this panel shows names and times but never changes
		// "Points".
		if (!levelFailedPanel.activeSelf) {
			failedsound.Play();
			HUD.SetActive (false);
			levelFailedPanel.SetActive (true);
			
			
			nametextf1.text = names [r1];
			nametextf2.text = names [r2];
			nametextf3.text = names [r3];
			
			string minutes = ((int)Timer.ins.finaltime1 / 60).ToString();
			string seconds = (Timer.ins.finaltime1 % 60).ToString("f2");
			timerTextf1.text = minutes + " : " + seconds;
			
			minutes = ((int)Timer.ins.finaltime2 / 60).ToString();
			seconds = (Timer.ins.finaltime2 % 60).ToString("f2");
			timerTextf2.text = minutes + " : " + seconds;
			
			minutes = ((int)Timer.ins.finaltime3 / 60).ToString();
			seconds = (Timer.ins.finaltime3 % 60).ToString("f2");
			timerTextf3.text = minutes + " : " + seconds;



			AdsManager.Instance.ShowSmartBannerAtTop ();
			AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp ();
			
		
		}
	}
	
	private void load(){
		Application.LoadLevel (index);
		
	}
	/// <summary>
	/// Sets the flag after requesting the load; the flag is static, so MainMenu.Start still sees it
	/// when the menu scene starts.
	/// </summary>
	private void load1(){
		Application.LoadLevel (Application.loadedLevel-1);
		openLevelSelection=true;
	}
	
	
	
	/// <summary>
	/// Runs once, 13 seconds after Start: it shows the HUD, turns on the race cameras and
	/// particles, disables the pool camera and starts the whistle, swim and crowd sounds.
	/// </summary>
	private void animation(){

		HUD.SetActive(true);

		myCam[0].SetActive(true);

		myCam[1].SetActive(true);

		myCam[2].SetActive(true);
		
		myCam[3].SetActive(true);
		
		myCam[4].SetActive(true);

		poolcam.GetComponent<Camera> ().enabled = false;

		whistlesound.Play ();
		swimsound.Play ();
		crowdsound.Play ();

		particle [0].SetActive (true);
		particle [1].SetActive (true);
		particle [2].SetActive (true);
		particle [3].SetActive (true);
		particle [4].SetActive (true);

	}
}
