/*
 * Drives the menu scene: buttonsargs toggles the main, shop, settings, quit, buy and level panels
 * by string name. Progress lives in PlayerPrefs: "Points" is the currency, "swm"+i marks model i
 * as owned, "models" holds the last owned model shown, and "speedbuy"+i and "Staminabuy"+i hold
 * upgrade levels in steps of 0.125. Update redraws the point total and derives upgrade prices from
 * the fill bars every frame. Choosing a model copies it into statics, and LevelSelction stores the
 * level in currentlevel before loading the next scene, where GameManager reads these values.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {


	public GameObject[] levels;

	public GameObject mainmenupanel;
	public GameObject shoppanel;

	public GameObject levelselectionpanel;
	public GameObject settingpanel;
	public GameObject quitpanel;

	public GameObject modelpanel;
	public GameObject skillpanel;

	public GameObject loadinpanel;
	public GameObject buyPanel;

	public GameObject musicButton;
	public GameObject soundButton;
	/// <summary>
	/// Sprite 1 is shown when the setting is on and sprite 0 when it is off, both here and in the
	/// toggle buttons.
	/// </summary>
	public Sprite[] music;
	public Sprite[] sound;

	/// <summary>
	/// GameManager maps 1, 2 and any other value to its three reward tiers.
	/// </summary>
	public static int currentlevel=1;
	public static bool musiconoff=true;
	public static bool soundonoff=true;

	/// <summary>
	/// Static index of the model on show; it also forms the suffix of every per-model preference
	/// key.
	/// </summary>
	public static int index;

	public int speedindex;
	public int staminaindex;

	public GameObject[] models;

	public GameObject buybtn;
	public GameObject selectbtn;

	public Text modelsprice;
	public Text Totalpoints;

	public static float speedbuy = 1.0f;

	public static MainMenu instance;

	public Image playerStamina;
	public Image playerSpeed;

	public int speedprice;
	public int staminaprice;

	public Text speedpricetext;
	public Text staminapricetext;

	public static float Staminabuy;


	public AudioSource menusound;
	public AudioSource buttonsound;

	/// <summary>
	/// Set by "select"; GameManager.Start uses it to pick which child of PlayerSelect to show.
	/// </summary>
	public static int currentPlayer;

	public GameObject soundAudioSource;

	void Start(){

		instance = this;
		// Model 0 is always marked owned, so a first launch has a selectable swimmer at zero cost.
		PlayerPrefs.SetInt ("swm0", 1);


		musicButton.GetComponent<Button>().image.sprite = (musiconoff == true) ? music[1] : music[0];
		soundButton.GetComponent<Button>().image.sprite = (soundonoff == true) ? sound[1] : sound[0];


		soundAudioSource.SetActive (soundonoff);

		if(musiconoff){
			menusound.UnPause();
		}else{
			menusound.Pause();
		}


		// GetInt returns 0 for a missing key, so a first launch shows model 0.
		index=PlayerPrefs.GetInt("models");
		buybtn.SetActive(false);

		models[index].SetActive(true);


		// Each model starts at a level of 0.125, the lowest price tier; existing purchases are
		// never overwritten.
		for(int i = 0; i < models.Length; i++){
			if(!PlayerPrefs.HasKey("speedbuy" + i)){
				PlayerPrefs.SetFloat("speedbuy"+i , 0.125f);
			}
			if(!PlayerPrefs.HasKey("Staminabuy" + i)){
				PlayerPrefs.SetFloat("Staminabuy"+ i , 0.125f);
			}
		}

		// True only when GameManager.load1 brought the player back, which skips straight to the
		// level list.
		if(GameManager.openLevelSelection==true){
			
			levelselectionpanel.SetActive(true);
			
			mainmenupanel.SetActive(false);


			AdsManager.Instance.ShowSmartBannerAtTop();
			
		}else{


			AdsManager.Instance.ShowBannerAtTopLeft();
		}

		AdsManager.Instance.Nativealargedestroy ();
	}

	void Update(){
		
		Totalpoints.text = PlayerPrefs.GetInt("Points").ToString();
		// Model i costs i*300 points; for example, model 2 costs 600 and model 0 is free.
		modelsprice.text = (index*300).ToString();

		// Exact float comparison works because multiples of 0.125 are represented exactly; any
		// other fill, such as 0, gives a price of 0. The price uses the fill left by the previous
		// frame, before the refresh below.
		speedprice = (playerSpeed.fillAmount == 0.125f)?100:(playerSpeed.fillAmount == 0.25f)?150:(playerSpeed.fillAmount == 0.375f)?
			200:(playerSpeed.fillAmount == 0.5f)?250:(playerSpeed.fillAmount == 0.625f)?300:(playerSpeed.fillAmount == 0.75f)?350:(playerSpeed.fillAmount == 0.875f)?400:(playerSpeed.fillAmount == 1.0f)?450:0;

		speedpricetext.text = speedprice.ToString();

		// Refreshes the bar from the shown model's preference, so switching models updates the bar
		// one frame ahead of the price.
		playerSpeed.fillAmount = PlayerPrefs.GetFloat("speedbuy" + index);
		print (index);



		staminaprice = (playerStamina.fillAmount == 0.125f)?100:(playerStamina.fillAmount == 0.25f)?150:(playerStamina.fillAmount == 0.375f)?
			200:(playerStamina.fillAmount == 0.5f)?250:(playerStamina.fillAmount == 0.625f)?300:(playerStamina.fillAmount == 0.75f)?350:(playerStamina.fillAmount == 0.875f)?400:(playerStamina.fillAmount == 1.0f)?450:0;

		staminapricetext.text = staminaprice.ToString();

		playerStamina.fillAmount = PlayerPrefs.GetFloat("Staminabuy" + index);

	}

	public void buttonsargs(string btnname){


		if(btnname=="Play"){

			buttonsound.Play();
			mainmenupanel.SetActive(false);
			shoppanel.SetActive(true);

			AdsManager.Instance.HideBanner();
			AdsManager.Instance.ShowBannerAtTop();


		}else if(btnname=="Setting"){
		
			buttonsound.Play();
			mainmenupanel.SetActive(false);
			settingpanel.SetActive(true);

			AdsManager.Instance.ShowBannerAtTopLeft();
			AdsManager.Instance.nativeaddLarge();


		}else if(btnname=="Share"){

			buttonsound.Play();
			
		}
		else if(btnname=="Ratus"){

			buttonsound.Play();

		}
		else if(btnname=="Quit"){

			buttonsound.Play();
			mainmenupanel.SetActive(false);
			quitpanel.SetActive(true);
			AdsManager.Instance.nativeaddLarge ();
			AdsManager.Instance.ShowAppLovin ();
		}
		else if(btnname=="yes"){
			buttonsound.Play();
			
			Application.Quit();
			
		}
		else if(btnname=="no"){

			buttonsound.Play();
			quitpanel.SetActive(false);
			
			mainmenupanel.SetActive(true);
			AdsManager.Instance.Nativealargedestroy();
		}
			else if(btnname == "musicOnOff"){
				musiconoff = !musiconoff;

				musicButton.GetComponent<Button>().image.sprite = (musiconoff == false) ? music[0] : music[1];
				if(musiconoff){
					menusound.UnPause();
				}else{
					menusound.Pause();
				}

			}
			else if(btnname == "soundOnOff"){
			soundonoff= !soundonoff;

			soundButton.GetComponent<Button>().image.sprite = (soundonoff == false) ? sound[0] : sound[1];
			if(soundonoff){
				soundAudioSource.SetActive(true);
			}else{
				soundAudioSource.SetActive(false);
			}

		}
		else if(btnname=="stngback"){

			buttonsound.Play();
			settingpanel.SetActive(false);
			
			mainmenupanel.SetActive(true);
			AdsManager.Instance.Nativealargedestroy();
		}
		
		else if(btnname=="select"){
			
			buttonsound.Play();
			
			levelselectionpanel.SetActive(true);
			
			shoppanel.SetActive(false);
			// Copies the shown model and its upgrade levels into statics that outlive the scene
			// change.
			currentPlayer = index;
			speedbuy = PlayerPrefs.GetFloat("speedbuy" + index);
			Staminabuy = PlayerPrefs.GetFloat("Staminabuy" + index);


			AdsManager.Instance.HideBanner();
			AdsManager.Instance.ShowSmartBannerAtTop();
			
		}
		
		else if(btnname=="shopback"){

			buttonsound.Play();
			
			shoppanel.SetActive(false);
			
			mainmenupanel.SetActive(true);

			AdsManager.Instance.HideBanner();
			AdsManager.Instance.ShowBannerAtTopLeft();
			AdsManager.Instance.Nativealargedestroy();
			
		}
		else if(btnname=="next"){

			buttonsound.Play();
			models[index].SetActive(false);
			index++;
			// Wraps past the last model back to 0; "prev" wraps the other way.
			if(index > models.Length - 1){
				index = 0;
			}
			models[index].SetActive(true);

			// Only an owned model is saved to "models", so Start never reopens on a model that has
			// not been bought.
			if(PlayerPrefs.GetInt("swm"+index) == 1){
				buybtn.SetActive(false);
				selectbtn.SetActive(true);
				PlayerPrefs.SetInt("models" , index);
			}else{
				buybtn.SetActive(true);
				selectbtn.SetActive(false);
			}
			
			
		}
		else if(btnname=="prev"){

			buttonsound.Play();
			models[index].SetActive(false);
			index--;
			if(index < 0){
				index = models.Length - 1;
			}
			models[index].SetActive(true);

			if(PlayerPrefs.GetInt("swm"+index) == 1){
				buybtn.SetActive(false);
				selectbtn.SetActive(true);
				PlayerPrefs.SetInt("models" , index);
			}else{
				buybtn.SetActive(true);
				selectbtn.SetActive(false);
			}
		}
		else if(btnname=="buy"){

			buttonsound.Play();
			// Example: with 700 points, model 2 (600) is bought, leaving 100; with 500 points the
			// buy panel opens instead.
			if(PlayerPrefs.GetInt("Points")>=(index*300)){
				
				PlayerPrefs.SetInt("swm"+index,1);
				
				PlayerPrefs.SetInt("Points" , PlayerPrefs.GetInt("Points")-index*300);
				selectbtn.SetActive(true);
				buybtn.SetActive(false);
				PlayerPrefs.SetInt ("models",index);
			}else{
				
				buyPanel.SetActive(true);
				
				shoppanel.SetActive(false);
				AdsManager.Instance.HideBanner();
				AdsManager.Instance.ShowBannerAtTopLeft();
				AdsManager.Instance.nativeaddLarge();
			}
		}
		else if(btnname == "speedBuybtn"){

			// Upgrades cap at 1.0. Example: at a level of 0.25 the price is 150, and buying raises
			// it to 0.375, so the next price is 200; seven buys take 0.125 to 1.0.
			if(PlayerPrefs.GetFloat("speedbuy"+index) < 1.0f){

				if (PlayerPrefs.GetInt ("Points") >= speedprice) {
			
					PlayerPrefs.SetFloat("speedbuy"+index,PlayerPrefs.GetFloat("speedbuy"+index)+0.125f);
					
					PlayerPrefs.SetInt("Points" , PlayerPrefs.GetInt("Points")- speedprice);
				}
				else {
					buyPanel.SetActive (true);					
					shoppanel.SetActive (false);
					AdsManager.Instance.HideBanner();
					AdsManager.Instance.ShowBannerAtTopLeft();
					AdsManager.Instance.nativeaddLarge();
				}
			}
			
		}else if(btnname == "staminaBuybtn"){

			if(PlayerPrefs.GetFloat("Staminabuy"+index)<1.0f){
				if (PlayerPrefs.GetInt ("Points") >= staminaprice && PlayerPrefs.GetFloat("Staminabuy"+index)<1.0f) {

					PlayerPrefs.SetFloat("Staminabuy"+index,PlayerPrefs.GetFloat("Staminabuy"+index) + 0.125f);
					PlayerPrefs.SetInt("Points" , PlayerPrefs.GetInt("Points")- staminaprice);
				}
				else {
					buyPanel.SetActive (true);					
					shoppanel.SetActive (false);
					AdsManager.Instance.HideBanner();
					AdsManager.Instance.ShowBannerAtTopLeft();
					AdsManager.Instance.nativeaddLarge();
				}
			}
		}
		else if(btnname=="levelslctnbck"){

			buttonsound.Play();
			
			levelselectionpanel.SetActive(false);
			
			shoppanel.SetActive(true);

			AdsManager.Instance.HideBanner();
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.ShowAppLovin ();
			
			
		}
		
		else if(btnname=="models"){

			buttonsound.Play();
			skillpanel.SetActive(false);
			
			modelpanel.SetActive(true);
			
		}
		else if(btnname=="skill"){

			buttonsound.Play();
			
			modelpanel.SetActive(false);
			
			skillpanel.SetActive(true);
			
		}else if(btnname=="buypanelback"){
			
			
			buyPanel.SetActive(false);
			
			shoppanel.SetActive(true);

			AdsManager.Instance.HideBanner();
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.Nativealargedestroy();
			
			
		}else if(btnname=="points"){

			buyPanel.SetActive(true);
			
			shoppanel.SetActive(false);

			AdsManager.Instance.HideBanner();
			AdsManager.Instance.ShowBannerAtTopLeft();
			AdsManager.Instance.nativeaddLarge();
			
		}
		
		else if(btnname=="rate"){
			
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.swimrace");
		}

	}
	
	/// <summary>
	/// levelNum is stored only in currentlevel; the loading panel shows during the two-second wait
	/// before load runs.
	/// </summary>
	public void LevelSelction(int levelNum){
		currentlevel=levelNum;

		loadinpanel.SetActive (true);

		Invoke ("load",2.0f);

		AdsManager.Instance.ShowInterstitial();
		AdsManager.Instance.HideBanner();
		AdsManager.Instance.ShowBannerAtTopLeft();
		AdsManager.Instance.nativeaddLarge();
	}

	private void load(){
		// Always opens the next build index, so every level choice leads to the same race scene.
		Application.LoadLevelAsync (Application.loadedLevel+1);

	}
}
