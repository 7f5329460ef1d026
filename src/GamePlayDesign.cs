/*
 * Runs one level of a bike game. Awake picks a floor and skybox from the level number and turns on
 * that level's objects and the chosen bike. Start restores the lives and puts the player at the
 * saved checkpoint x, or at -47. Update runs a start countdown, then turns the signal green and
 * shows the HUD, then shows a mm:ss clock until BodyTrigger.finish is set. LevelFail and
 * LevelComplete switch cameras and, two seconds later through Invoke, open a panel and stop time.
 * Buttons and the video callback reload the scene, so static fields such as isCheckPointCollected,
 * CheckPoints, isStar and cameraNum carry state across loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GamePlayDesign : MonoBehaviour {

	/// <summary>
	/// These flags are static, so they survive Application.LoadLevel. Start reads
	/// isCheckPointCollected to decide where the player respawns.
	/// </summary>
	public static bool isCheckPointCollected = false;
	public static bool isLevelComplete = false;
	public static bool isReward2 = false ;
	public static bool isRewardShown = false;
	/// <summary>
	/// Countdown in seconds. Starting at 3.499 makes the first "F0" text "3", because 3.499 rounds
	/// down.
	/// </summary>
	private float StartTimer = 3.499f;
	private float GameStartTimer = 0f;
	/// <summary>
	/// Respawn x coordinate. Start places the player at (CheckPoints, 0, 0), and uses -47 when no
	/// checkpoint was collected.
	/// </summary>
	public static float CheckPoints;
	public Material skyBox;
	[HideInInspector]
	public static bool[] isStar = new bool[3];
	private int minutes;
	private int seconds ;
	private string niceTime;
	public GameObject[] cameras;
	public GameObject original;
	public GameObject fake;
	public GameObject jokerOriginal;
	public GameObject jokerFake;
	public GameObject superOriginal;
	public GameObject superFake;
	public GameObject batmanOrignal;
	public GameObject batmanFake;
	public Text TimerText;
	public Text GameTimerText;
	public Text[] lives ;
	public Text myLife;
	public Material SignalLightGreen;
	private bool isPause ;
	private bool lvlPause;
	public GameObject FSignal;
	public GameObject HUD ;
	public GameObject LevelsToEnable;
	public GameObject BikesToEnable;
	private GameObject Player;
	public GameObject isContinue ;
	public GameObject LevelFailPanel;
	public GameObject LevelCompletePanel;
	public GameObject LevelPausePanel;
	public GameObject videoErrorPanel;
	public GameObject continuePanel;
	public Text LevelCompleteScore;
	public Text BFScore;
	public Text FFScore;
	public Text coinsScore;
	public Text timeScore ;
	public Text totalScore ;
	/// <summary>
	/// Index of the active camera in changeCamera's 0, 1, 2 cycle. SeedPlayerLives resets it to 0.
	/// </summary>
	private static int cameraNum ;
	/// <summary>
	/// Whole seconds of ride time, written each frame by Update.
	/// </summary>
	public static float timeS ;
	public static bool lvlFailBack = false  ;
	
	public GameObject[] floors ;


	private static GamePlayDesign instance;
	
	/// <summary>
	/// Finds the first GamePlayDesign in the scene on first use and caches it. Unity's == null is
	/// true for a destroyed object, so after a reload the lookup runs again.
	/// </summary>
	public static GamePlayDesign Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<GamePlayDesign>();
			}
			
			return instance;
		}
	}

	void Awake () {

		isLevelComplete = false ;

		// Even levels use floor 0 and the skybox, odd multiples of 3 use floor 1, and all others
		// use floor 2. For example, level 4 gets floor 0, level 9 gets floor 1 and level 7 gets
		// floor 2.
		if(MainMenu.CurrentLevel % 2 == 0)
		{
			floors[0].SetActive(true);
			RenderSettings.skybox = skyBox ;
		}
		else if(MainMenu.CurrentLevel % 3 == 0 &&MainMenu.CurrentLevel % 2!=0)
		{
			floors[1].SetActive(true);
		}
		else 
		
		{
			floors[2].SetActive(true);
		}


		// Level children are in level order and CurrentLevel counts from 1, so level 1 enables
		// child 0. Bike children are indexed by CurrentBike from 0.
		LevelsToEnable.transform.GetChild(MainMenu.CurrentLevel -1 ).gameObject.SetActive(true);
		BikesToEnable.transform.GetChild(MainMenu.CurrentBike ).gameObject.SetActive(true);
		// Detaching runs last because both lines look the bike up by the same child index, and
		// removing the child changes the indexes.
		BikesToEnable.transform.GetChild( MainMenu.CurrentBike ).parent = null ;

	}


	/// <summary>
	/// Bikes 0 to 3 get 2, 4, 6 and 8 lives. The count is stored as "PlayerLives" so later reloads
	/// can read it. Any other bike number leaves both the text and the stored count as they are.
	/// </summary>
	void SeedPlayerLives () {
		cameraNum = 0;
		
		if(MainMenu.CurrentBike == 0)
		{
			myLife.text = "2" ;
			PlayerPrefs.SetInt("PlayerLives",2);
		}
		else if(MainMenu.CurrentBike == 1)
		{
			myLife.text = "4" ;
			PlayerPrefs.SetInt("PlayerLives",4);
		}
		else if(MainMenu.CurrentBike == 2)
		{
			myLife.text = "6" ;
			PlayerPrefs.SetInt("PlayerLives",6);
		}
		else if(MainMenu.CurrentBike == 3)
		{
			myLife.text = "8" ;
			PlayerPrefs.SetInt("PlayerLives",8);
		}

	}
	// Use this for initialization
	void Start () {

		// isLifeUsed makes the seeding happen once per run. Restart clears it, but continue and
		// reward reloads keep it, so the stored count, already lowered by continue, is shown.
		if(!MainMenu.isLifeUsed)
		{
			SeedPlayerLives();
			MainMenu.isLifeUsed = true;
		}
		else
		{
			if(MainMenu.CurrentBike == 0)
			{
				myLife.text = ""+PlayerPrefs.GetInt("PlayerLives");
			}
			else if(MainMenu.CurrentBike == 1)
			{
				myLife.text = ""+PlayerPrefs.GetInt("PlayerLives");
			}
			else if(MainMenu.CurrentBike == 2)
			{
				myLife.text = ""+PlayerPrefs.GetInt("PlayerLives");
			}
			else if(MainMenu.CurrentBike == 3)
			{
				myLife.text = ""+PlayerPrefs.GetInt("PlayerLives");
			}
		}
	
		// Time.timeScale is global and survives scene loads, so it is set back to 1 here.
		Time.timeScale = 1 ;
		isRewardShown = false;
		StartTimer = 3.499f; 
		lvlFailBack = false ;

		// The saved "lives" can only be lowered here. With 5 saved, a Currentlives of 4 stores 4,
		// while 12 or -1 leaves 5.
		if (MainMenu.Currentlives >= 0 && MainMenu.Currentlives <= PlayerPrefs.GetInt ("lives")) {
			PlayerPrefs.SetInt("lives", MainMenu.Currentlives);
		}



		// FindGameObjectWithTag finds only active objects, so the tagged player must be active by
		// the time Start runs.
		Player = GameObject.FindGameObjectWithTag ("OurPlayer");
		if(isCheckPointCollected)
		{
			Player.transform.position = new Vector3(CheckPoints,0,0);
			print(Player.name);
		}
		else
		{
			CheckPoints = -47f;
			Player.transform.position = new Vector3(CheckPoints,0,0);
		}
		AdsManager.Instance.hideBanner();
		print(CheckPoints);

		// Picks one of three button objects: index 1 when Currentlives is 0, index 2 when it is
		// negative, and index 0 when it is positive.
		if(MainMenu.Currentlives == 0)
		{
			ContAndrewardVideoButton[0].SetActive(false);
			ContAndrewardVideoButton[1].SetActive(true);
			ContAndrewardVideoButton[2].SetActive(false);
		}
		else if(MainMenu.Currentlives <0)
		{
			ContAndrewardVideoButton[0].SetActive(false);
			ContAndrewardVideoButton[1].SetActive(false);
			ContAndrewardVideoButton[2].SetActive(true);
		}
		else
		{
			ContAndrewardVideoButton[0].SetActive(true);
			ContAndrewardVideoButton[1].SetActive(false);
			ContAndrewardVideoButton[2].SetActive(false);
		}
		

	}

	// Update is called once per frame
	void Update () {
	
		// Escape acts on the open panel. With none open it pauses, from pause it resumes, from
		// continue it declines, from fail it goes to the menu, and from complete it loads the next
		// level.
		if(Input.GetKeyDown (KeyCode.Escape)) 
		{
			if(!LevelPausePanel.activeSelf && !LevelCompletePanel.activeSelf && !LevelFailPanel.activeSelf && !continuePanel.activeSelf)
			{
				LevelPause();
			}
			else if(LevelPausePanel.activeSelf)
			{
				LevelResume();
			}
			
			
			if(continuePanel.activeSelf)
			{
				noContinue();
			}
			else if(LevelFailPanel.activeSelf)
			{
				// The fail screen stopped time and sound; the menu gets both back, as with "home".
				Time.timeScale = 1 ;
				AudioListener.volume =1;
				lvlFailBack = true ;
				Application.LoadLevel("MainMenu");
			}
			
			if(LevelCompletePanel.activeSelf)
			{
				GameButtonDesign("next");
			}
		}
		
		// Start Game Timer
		if(StartTimer > 0.5f){
			StartTimer -= Time.deltaTime;
			if(StartTimer > 1){
				TimerText.text = StartTimer.ToString("F0");
			}else{
				TimerText.text = "GO!";
			}
		}else if(StartTimer >= 0.0f){
			StartTimer -= Time.deltaTime; 
			TimerText.gameObject.SetActive(false);
			FSignal.GetComponent<Renderer>().material = SignalLightGreen ;
			HUD.SetActive(true);
		}else if (!BodyTrigger.finish){
			GameStartTimer += Time.deltaTime;
			GameTimerText.transform.parent.gameObject.SetActive(true);

			
			// For example, 125.7 seconds gives 2 minutes and 5 seconds, the text "02:05", and
			// timeS 125.
			minutes = Mathf.FloorToInt(GameStartTimer / 60F);
			seconds = Mathf.FloorToInt(GameStartTimer - minutes * 60); 
			GameTimerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
			timeS = (minutes*60)+seconds ;
		}

	}
	
	public void rateUs(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bikegame");
	}

	// Function Change Camera In Game
	public void changeCamera()
	{
		// From camera 0 it switches to 1, from 1 to 2, and from 2 back to 0. The step from 0
		// leaves cameras[2] as it is.
		if(cameraNum == 0)
		{
			cameras[0].SetActive(false);
			cameras[1].SetActive(true);
			cameraNum = 1;
		}
		else if(cameraNum == 1)
		{
			cameras[0].SetActive(false);
			cameras[1].SetActive(false);
			cameras[2].SetActive(true);
			cameraNum = 2 ;
		}
		else if(cameraNum == 2)
		{
			cameras[0].SetActive(true);
			cameras[1].SetActive(false);
			cameras[2].SetActive(false);
			cameraNum = 0 ;

		}
	}

	
	// Button Clicks
	
	public void GameButtonDesign(string ButtonName){
		// Buttons pass a name string to pick the action. Code after LoadLevel still runs in this
		// call, so the volume and ad lines take effect. The interstitial ad shows only when
		// "Removeads" is 0 or unset.
		if(ButtonName == "home"){
			Time.timeScale = 1 ;
			Application.LoadLevel(0);
			if(PlayerPrefs.GetInt("music")==0)
			{
				AudioListener.volume =1;
			}
			else
			{
				AudioListener.volume =1;
			}
			if(PlayerPrefs.GetInt("Removeads",0) == 0)
			{
				AdsManager.Instance.ShowInterstitail();
			}
		}else if(ButtonName == "restart"){
			// Clearing isLifeUsed makes Start seed PlayerLives again.
			MainMenu.isLifeUsed = false;
			Time.timeScale = 1 ;
			// Bikes 0 and 1 get 2 and 4 lives; every other bike, including bike 2, gets 8 here, plus
			// the saved lives, as in the menu, so that Start does not lower them.
			MainMenu.Currentlives = (MainMenu.CurrentBike == 0) ? 2 : (MainMenu.CurrentBike == 1) ? 4 : 8 ;
			MainMenu.Currentlives += PlayerPrefs.GetInt ("lives");
			BodyTrigger.Star = 0;
			isStar[0] = false;
			isStar[1] = false;
			isStar[2] = false;
			isCheckPointCollected = false ;
			Application.LoadLevel(Application.loadedLevel);
			if(PlayerPrefs.GetInt("music")==0)
			{
				AudioListener.volume =1;
			}
			else
			{
				AudioListener.volume =1;
			}

			AdsManager.Instance.hideBanner();
		}else if(ButtonName == "next"){
			Time.timeScale = 1 ;
			// The checkpoint and stars are cleared, so the next level starts at -47 with no stars.
			isLevelComplete = true ; 
			isCheckPointCollected = false ;
			isStar[0] = false;
			isStar[1] = false;
			isStar[2] = false;
			Application.LoadLevel(1);
			if(PlayerPrefs.GetInt("music")==0)
			{
				AudioListener.volume =1;
			}
			else
			{
				AudioListener.volume =1;
			}
		}else if(ButtonName == "continue"){
			// Continue spends one of the stored PlayerLives and one Currentlives. Stars are kept
			// only when a checkpoint was collected.
			PlayerPrefs.SetInt("PlayerLives",(PlayerPrefs.GetInt("PlayerLives")-1));
			myLife.text = PlayerPrefs.GetInt("PlayerLives").ToString();
			if(!isCheckPointCollected)
			{
				BodyTrigger.Star = 0;
				isStar[0] = false;
				isStar[1] = false;
				isStar[2] = false;
			}
			Time.timeScale = 1 ;
			MainMenu.Currentlives-- ;
			Application.LoadLevel(Application.loadedLevel);
			if(PlayerPrefs.GetInt("music")==0)
			{
				AudioListener.volume =1;
			}
			else
			{
				AudioListener.volume =1;
			}
		}
		else if(ButtonName == "watchvideo"){

		}
		
		
		else if(ButtonName == "close"){
			
			// Child 7 of the fail panel is shown by rewardFail and hidden by "close".
			LevelFailPanel.transform.GetChild(7).gameObject.SetActive(false);
		}
		else if(ButtonName == "link1")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame1");
		}
		else if(ButtonName == "link2")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame2");
		}

	}



	/// <summary>
	/// Shows the same button set that Start shows when Currentlives is positive.
	/// </summary>
	public void reward(){
		ContAndrewardVideoButton[0].SetActive(true);
		ContAndrewardVideoButton[1].SetActive(false);
		ContAndrewardVideoButton[2].SetActive(false);
	}
	public void rewardFail()
	{
		LevelFailPanel.transform.GetChild(7).gameObject.SetActive(true);
	}


	/// <summary>
	/// Sets lives to 10, saves them, updates both labels and reloads. Start then keeps 10, since 10
	/// is not above the saved 10.
	/// </summary>
	public void InappReward()
	{
		MainMenu.Currentlives = 10 ;
		PlayerPrefs.SetInt("lives",MainMenu.Currentlives) ;
		lives[0].text =MainMenu.Currentlives.ToString();
		lives[1].text = "X "+MainMenu.Currentlives ;
		Application.LoadLevel(Application.loadedLevel);
	}



	public GameObject[] ContAndrewardVideoButton ;

	[HideInInspector]
	public static int livesTemp; 
	

	/// <summary>
	/// Mutes sound, hides the HUD and stops time. Ads show only when "Removeads" is 0 or unset.
	/// </summary>
	public void LevelPause()
	{
		AudioListener.volume = 0 ;
		HUD.SetActive(false);
		LevelPausePanel.SetActive(true);
		Time.timeScale = 0 ;
		if(PlayerPrefs.GetInt("Removeads",0) == 0)
		{
			AdsManager.Instance.showBanner();
			AdsManager.Instance.showUnityHeyzapApplovin();
		}
	}
	public void LevelResume()
	{

		Time.timeScale = 1 ;
		LevelPausePanel.SetActive(false);
		HUD.SetActive(true);
		if(PlayerPrefs.GetInt("music")==0)
		{
			AudioListener.volume =1;
		}
		else
		{
			AudioListener.volume =1;
		}
		if(PlayerPrefs.GetInt("Removeads",0) == 0)
		{
			AdsManager.Instance.hideBanner();
		}
	}

	/// <summary>
	/// Swaps bike 0 to 3 for its fake counterpart and shows camera 1. Invoke follows scaled time,
	/// and time is still running here, so Fail runs after two seconds.
	/// </summary>
	public void LevelFail()
	{
		
		
		cameras[1].SetActive(true);
		cameras[0].SetActive(false);
		
		if (MainMenu.CurrentBike == 0) {
			original.SetActive (false);
			fake.SetActive(true);
		} else if (MainMenu.CurrentBike == 1) {
			jokerOriginal.SetActive(false);
			jokerFake.SetActive(true);
		} else if (MainMenu.CurrentBike == 2) {
			superOriginal.SetActive(false);
			superFake.SetActive(true);
		} else if (MainMenu.CurrentBike == 3) {
			batmanOrignal.SetActive(false);
			batmanFake.SetActive(true);
		}
		
		HUD.SetActive(false);
		Invoke("Fail", 2F);
	}

	/// <summary>
	/// Adds 500 coins on each call. The best star count per level is saved under "star" plus the
	/// level minus one. With 2 saved, a Star of 3 stores 3, while a Star of 1 keeps 2.
	/// </summary>
	public void LevelComplete()
	{
		cameras[2].SetActive(true);
		cameras[0].SetActive(false);
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 500);
		HUD.SetActive(false) ;

		if(PlayerPrefs.GetInt("star"+(MainMenu.CurrentLevel-1)) <= BodyTrigger.Star)
		{
			PlayerPrefs.SetInt ("star" + (MainMenu.CurrentLevel - 1), BodyTrigger.Star);
		}



		Invoke("Complete", 2F);
	}

	/// <summary>
	/// Goes from the continue panel to the fail panel with time kept stopped.
	/// </summary>
	public void noContinue()
	{
		
		Time.timeScale = 0;
		HUD.SetActive(false);
		continuePanel.SetActive(false);
		LevelFailPanel.SetActive(true);
		if(PlayerPrefs.GetInt("Removeads",0) == 0)
		{
			AdsManager.Instance.showBanner();
			AdsManager.Instance.showHeyzapUnityApplovin();
		}
	}

	/// <summary>
	/// The continue button shows only while stored PlayerLives is above 0.
	/// </summary>
	void Fail()
	{
		
		AudioListener.volume = 0 ;
		if (PlayerPrefs.GetInt ("PlayerLives") > 0) {	

			isContinue.SetActive (true);

		} else {

			isContinue.SetActive(false) ;

		}

		HUD.SetActive(false) ;
		continuePanel.SetActive(true);
		Time.timeScale = 0 ;
		if(PlayerPrefs.GetInt("Removeads",0) == 0)
		{
			AdsManager.Instance.showBanner();
		}
	}




	public void ad_1()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.othergame3&hl=en");
	}
	public void ad_2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.othergame4&hl=en");
	}
	public void ad_3()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.othergame5&hl=en");
	}




	/// <summary>
	/// TryParse gives 0 for text that is not a number, so "1200" becomes "1700" and an empty label
	/// becomes "500".
	/// </summary>
	void Complete()
	{
		
		int score;
		int.TryParse (totalScore.text, out score);
		score  += 500 ;
		totalScore.text = score.ToString ();
		AudioListener.volume = 0;
		LevelCompletePanel.SetActive(true);
		Time.timeScale = 0 ;
		if(PlayerPrefs.GetInt("Removeads",0) == 0)
		{
			AdsManager.Instance.showBanner();
			AdsManager.Instance.showUnityApplovinAdmob();
		}


	}

	
	/// <summary>
	/// Returns from the video error panel to the fail panel.
	/// </summary>
	public void backFromVideoError()
	{
		videoErrorPanel.SetActive(false);
		LevelFailPanel.SetActive(true);
		
	}


	
	// Mouse User Inputs
	
	public void AccButton(bool use){
		// Each touch button looks up the player by tag and sets a Motorcycle_Controller flag: true
		// on press and false on release.
		if(use){
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isAccBtn = true;
		}else{
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isAccBtn = false;
		}
	}
	
	public void BrakeingButton(bool use){
		if(use){
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isBrakeBtn = true;
		}else{
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isBrakeBtn = false;
		}

	}

	
	public void LeftButton(bool use){
		if(use){
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isLeftBtn = true;
		}else{
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isLeftBtn = false;
		}
	}
	
	
	public void RightButton(bool use){
		if(use){
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isRightBtn = true;
		}else{
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isRightBtn = false;
		}
	}

	
	/// <summary>
	/// Jump and nitro only set their flags to true. Nothing in this class sets them back to false.
	/// </summary>
	public void JumpButton(){
			GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isJump = true;

	}
			


	public void NosButton(){
		GameObject.FindGameObjectWithTag("OurPlayer").GetComponent<Motorcycle_Controller>().isNos = true;
	}

	/// <summary>
	/// Only a finished video with the continue panel open reloads the level, and unlike "continue"
	/// it takes no life. Skipped or failed videos change nothing, so time stays stopped.
	/// </summary>
	void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
	{
		switch (result) {
		case UnityEngine.Advertisements.ShowResult.Finished:
			if (continuePanel.activeSelf) {	
				if(!isCheckPointCollected)
				{
					BodyTrigger.Star = 0;
					isStar[0] = false;
					isStar[1] = false;
					isStar[2] = false;
				}
				Time.timeScale = 1 ;
				Application.LoadLevel(Application.loadedLevel);
				if(PlayerPrefs.GetInt("music")==0)
				{
					AudioListener.volume =1;
				}
				else
				{
					AudioListener.volume =1;
				}
			}
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			break;
		}
	}

	/// <summary>
	/// When no rewarded video is ready, the error panel replaces the continue panel and time stays
	/// stopped.
	/// </summary>
	public void onWatchVideo()
	{
		
		if (Advertisement.IsReady ("rewardedVideo")) {
			
			UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions ();

			options.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", options);

		} else {
			continuePanel.SetActive(false);
			videoErrorPanel.SetActive(true);
			Time.timeScale = 0 ;

		}
	}

}
