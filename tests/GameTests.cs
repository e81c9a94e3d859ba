/*
 * Drives the game through the host as the console would: each test restarts with Program.Boot,
 * sends input lines through Program.Do, and then reads the scripts' fields, PlayerPrefs and the
 * statics of PlayerSwimmer, Racer and Timer. A wait of S seconds runs (int)(S × 64) frames of
 * exactly 1/64 second, so race times come out as whole frame counts and can be compared exactly.
 * Menu and Race give the two starting points, and SwimToFinish plays alternating strokes with a
 * fixed pause between them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// A new run of the host, as a fresh start of the game: the menu scene with these points.
	static MainMenu Menu(int points = 0){
		// These statics outlive Program.Boot, so the level-selection flag and both audio switches
		// are reset before the new menu scene is built.
		GameManager.openLevelSelection = false;
		MainMenu.musiconoff = MainMenu.soundonoff = true;
		Program.Boot();
		// Set after Boot, whose DeleteAll would wipe it; the menu's first frame has already run by
		// then.
		PlayerPrefs.SetInt("Points", points);
		return MainMenu.instance;
	}

	static void Do(params string[] lines){
		foreach(string line in lines){
			Program.Do(line);
		}
	}

	// Swimmer 0 selected, level 1 chosen, and the race scene just started.
	static GameManager Race(){
		Menu();
		// "wait 2" runs 128 frames, and the race scene's Timer starts within them, so its
		// 13-second whistle is still ahead when Race returns.
		Do("Play", "select", "level 1", "wait 2");
		return GameManager.instance;
	}

	// Strokes with a pause between them until the player reaches the finish.
	static void SwimToFinish(string pause){
		// Each pass is one stroke frame plus the pause, so "wait 0.25" gives a stroke every 17
		// frames; the loop ends once a stroke reaches z ≥ 50.
		for(int i = 0; !PlayerSwimmer.isPlayerReached; i++){
			Do(i % 2 == 0 ? "left" : "right", pause);
		}
	}

	[Fact]
	public void MenuOpensOnTheOwnedSwimmerWithFirstUpgrades(){
		MainMenu m = Menu();
		Assert.Equal(1, PlayerPrefs.GetInt("swm0"));
		Assert.True(m.models[0].activeSelf && m.mainmenupanel.activeSelf && !m.levelselectionpanel.activeSelf);
		Assert.Equal(0.125f, m.playerSpeed.fillAmount);
		Assert.Equal(0.125f, m.playerStamina.fillAmount);

		PlayerPrefs.SetInt("swm2", 1);
		Do("next", "next");
		// Reloading without Boot keeps PlayerPrefs, so the new menu is expected to restore swimmer
		// 2, which is owned and was browsed to last.
		Application.LoadLevel(0);
		Engine.Frame();
		Assert.True(MainMenu.instance.models[2].activeSelf);
		Assert.Equal(2, MainMenu.index);
	}

	[Fact]
	public void BrowsingWrapsAndRemembersOnlyOwnedSwimmers(){
		MainMenu m = Menu();
		PlayerPrefs.SetInt("swm3", 1);
		// prev from swimmer 0 wraps to 3, the last of the four models, and an owned swimmer is
		// saved as "models" at once.
		Do("Play", "prev");
		Assert.True(m.models[3].activeSelf && !m.models[0].activeSelf && m.selectbtn.activeSelf && !m.buybtn.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("models"));

		Do("prev");
		Assert.True(m.buybtn.activeSelf && !m.selectbtn.activeSelf);
		Assert.Equal("600", m.modelsprice.text);
		// Swimmer 2 isn't owned, so the saved choice stays at 3.
		Assert.Equal(3, PlayerPrefs.GetInt("models"));

		Do("next", "next");
		Assert.Equal(0, MainMenu.index);
		Assert.True(m.models[0].activeSelf && !m.models[3].activeSelf);
	}

	[Fact]
	public void BuyingNeedsThePrice(){
		MainMenu m = Menu(300);
		Do("Play", "next", "buy");
		Assert.Equal(1, PlayerPrefs.GetInt("swm1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Points"));
		Assert.Equal(1, PlayerPrefs.GetInt("models"));
		Assert.True(m.selectbtn.activeSelf && !m.buybtn.activeSelf && m.shoppanel.activeSelf);

		// Swimmer 1 took all 300 points; swimmer 2 costs 600, so the buy panel opens instead.
		Do("next", "buy");
		Assert.Equal(0, PlayerPrefs.GetInt("swm2"));
		Assert.True(m.buyPanel.activeSelf && !m.shoppanel.activeSelf);
	}

	[Fact]
	public void UpgradesArePricedFromTheBar(){
		MainMenu m = Menu(250);
		Do("Play", "speedBuybtn", "staminaBuybtn");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("speedbuy0"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Staminabuy0"));
		// Two steps from 0.125 to 0.25 took 200 of the 250 points; the next speed step asks 150,
		// more than the 50 left.
		Assert.Equal(50, PlayerPrefs.GetInt("Points"));
		Assert.Equal("150", m.speedpricetext.text);

		Do("speedBuybtn");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("speedbuy0"));
		Assert.True(m.buyPanel.activeSelf && !m.shoppanel.activeSelf);

		// A full bar takes no further step, even with points to spare.
		PlayerPrefs.SetFloat("Staminabuy0", 1f);
		PlayerPrefs.SetInt("Points", 1000);
		Do("staminaBuybtn");
		Assert.Equal(1f, PlayerPrefs.GetFloat("Staminabuy0"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void MusicAndSoundToggles(){
		MainMenu m = Menu();
		Assert.True(m.menusound.isPlaying);
		Do("musicOnOff", "soundOnOff");
		// Fill gives each Sprite[] two sprites, index 0 named off and index 1 named on.
		Assert.Same(m.music[0], m.musicButton.GetComponent<Button>().image.sprite);
		Assert.Same(m.sound[0], m.soundButton.GetComponent<Button>().image.sprite);
		Assert.False(m.menusound.isPlaying || m.soundAudioSource.activeSelf);

		Do("Play", "select", "level 1", "wait 2");
		Assert.True(AudioListener.pause);

		// musiconoff and soundonoff are static, so the reloaded menu still has both off and the
		// next toggles turn them back on.
		Application.LoadLevel(0);
		Engine.Frame();
		Do("musicOnOff", "soundOnOff");
		Assert.True(MainMenu.instance.menusound.isPlaying && MainMenu.instance.soundAudioSource.activeSelf);
		Assert.Same(MainMenu.instance.music[1], MainMenu.instance.musicButton.GetComponent<Button>().image.sprite);
	}

	[Fact]
	public void MenuPanelsOpenAndClose(){
		MainMenu m = Menu();
		Do("Setting");
		Assert.True(m.settingpanel.activeSelf && !m.mainmenupanel.activeSelf);
		Do("stngback", "Play", "skill");
		Assert.True(m.skillpanel.activeSelf && !m.modelpanel.activeSelf && m.shoppanel.activeSelf && !m.settingpanel.activeSelf);
		Do("models", "select", "levelslctnbck");
		Assert.True(m.modelpanel.activeSelf && !m.skillpanel.activeSelf && m.shoppanel.activeSelf && !m.levelselectionpanel.activeSelf);
		Do("points");
		Assert.True(m.buyPanel.activeSelf && !m.shoppanel.activeSelf);
		Do("buypanelback", "shopback", "Quit");
		Assert.True(m.quitpanel.activeSelf && !m.mainmenupanel.activeSelf && !m.shoppanel.activeSelf && !m.buyPanel.activeSelf);
		Do("no");
		// Engine.quit would also end Program.Main's input loop.
		Assert.True(m.mainmenupanel.activeSelf && !m.quitpanel.activeSelf && !Engine.quit);
		Do("yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SelectCarriesTheSwimmerAndALevelLoadsTheRace(){
		MainMenu m = Menu();
		PlayerPrefs.SetInt("swm1", 1);
		PlayerPrefs.SetFloat("speedbuy1", 0.5f);
		PlayerPrefs.SetFloat("Staminabuy1", 0.75f);
		Do("Play", "next", "select");
		Assert.Equal(1, MainMenu.currentPlayer);
		Assert.Equal(0.5f, MainMenu.speedbuy);
		Assert.Equal(0.75f, MainMenu.Staminabuy);
		Assert.True(m.levelselectionpanel.activeSelf && !m.shoppanel.activeSelf);

		// 64 frames: only the loading panel shows and scene 0 is still loaded; the race loads
		// during the next 64.
		Do("level 2", "wait 1");
		Assert.True(m.loadinpanel.activeSelf);
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, MainMenu.currentlevel);
		// BuildRace adds four inactive models under PlayerSelect; only the chosen swimmer's is
		// expected to be active.
		Assert.True(GameManager.instance.PlayerSelect.transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void RaceStartsAfterTheIntro(){
		GameManager g = Race();
		Assert.True(g.PlayerSelect.transform.GetChild(0).gameObject.activeSelf && !g.PlayerSelect.transform.GetChild(1).gameObject.activeSelf);
		// myCam starts inactive because Fill lists it among the inactive names.
		Assert.True(!g.HUD.activeSelf && !g.myCam[0].activeSelf && g.poolcam.GetComponent<Camera>().enabled);
		Do("wait 13");
		// Fill makes every GameObject[] except models, levels and names five long, so index 4 is
		// the last entry.
		Assert.True(g.HUD.activeSelf && g.myCam[4].activeSelf && g.particle[4].activeSelf && !g.poolcam.GetComponent<Camera>().enabled);
	}

	[Fact]
	public void OnlyAlternatingStrokesAfterTheWhistleMove(){
		GameManager g = Race();
		Transform player = g.player.transform;
		Do("left");
		// Before the whistle Timer.running is false, so stroke ignores the press.
		Assert.Equal(0f, player.position.z);

		Do("wait 13", "left", "left");
		// The second left is refused as a repeat of the last side; 1.125 is 1 + speedbuy, so
		// swimmer 0 starts at 0.125.
		Assert.Equal(1.125f, player.position.z);
		// One stroke takes 0.05 from the full 1; the refill over the next frames stays within two
		// places.
		Assert.Equal(0.95f, PlayerSwimmer.stamina, 2);
		Do("right");
		Assert.Equal(2.25f, player.position.z);

		float stamina = PlayerSwimmer.stamina;
		Do("wait 0.5");
		// 32 frames × 0.1 × (1 + 0.125) / 64 = 0.05625, with stamina still below the cap of 1.
		Assert.Equal(stamina + 0.05625f, PlayerSwimmer.stamina, 3);

		PlayerSwimmer.stamina = 0f;
		Do("left");
		// Left follows right, so stroke itself would accept it; at zero stamina the press is
		// expected to be refused before reaching it.
		Assert.Equal(2.25f, player.position.z);
		PlayerSwimmer.stamina = 0.01f;
		Do("left");
		// Here the stroke is taken: 0.01 is not above 0.05, so stamina drops to 0, then one frame
		// adds 0.1 × 1.125 / 64 ≈ 0.0018.
		Assert.InRange(PlayerSwimmer.stamina, 0f, 0.01f);
	}

	[Fact]
	public void CameraViewsCycleThroughTheAnchors(){
		GameManager g = Race();
		Do("wait 13");
		// Fill puts every anchor of pN at z = 10 × N: 10, 20 and 30.
		Transform[][] views = { g.p1, g.p2, g.p3 };
		for(int view = 1; view <= 3; view++){
			Do("cam");
			Assert.Equal(view, g.posindex);
			for(int i = 0; i < 5; i++){
				Assert.Equal(views[view - 1][i].position.z, g.myCam[i].transform.position.z);
			}
		}
		Do("cam");
		// The fourth press wraps posindex to 0 and leaves the cameras at p3's z of 30.
		Assert.Equal(0, g.posindex);
		Assert.Equal(g.p3[0].position.z, g.myCam[0].transform.position.z);
	}

	[Fact]
	public void PauseAndInstructionHoldTime(){
		GameManager g = Race();
		Do("wait 13", "Pause");
		// A timeScale of 0 makes deltaTime 0, so the frames of "wait 1" add nothing to Timer.time.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(g.levelPausePanel.activeSelf && !g.HUD.activeSelf && !g.swimsound.isPlaying);
		float clock = Timer.ins.time;
		Do("wait 1");
		Assert.Equal(clock, Timer.ins.time);

		Do("resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!g.levelPausePanel.activeSelf && g.HUD.activeSelf && g.swimsound.isPlaying);

		Do("instruction");
		Assert.True(Time.timeScale == 0f && g.instructionpanle.activeSelf && !g.HUD.activeSelf);
		Do("backtogame");
		Assert.True(Time.timeScale == 1f && !g.instructionpanle.activeSelf && g.HUD.activeSelf);
	}

	[Fact]
	public void FinishingFirstAwardsTheLevelRewardOnce(){
		GameManager g = Race();
		Do("wait 13");
		SwimToFinish("wait 0.25");
		// The 45th stroke of 1.125 reaches 50, but PlayerSwimmer shows no result until finaltime3
		// is set.
		Assert.False(g.levelCompletePanel.activeSelf);
		Do("wait 10");
		Assert.True(g.levelCompletePanel.activeSelf && !g.levelFailedPanel.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("Points"));
		// The speed-4 racer moves 1/16 a frame and reaches 50 on the 800th frame after the
		// whistle; Timer updates before the racers each frame, so the clock reads 800/64 = 12.5.
		Assert.Equal("0 : 12.50", g.timerText2.text);
		Assert.Equal(g.timerText1.text, g.reactText.text);
		// The 3.5 racer needs 50 × 64 / 3.5 ≈ 914.3 frames, so it finishes on frame 915.
		Assert.Equal(915 / 64f, Timer.ins.finaltime3);

		g.LevelComplete();
		Assert.Equal(100, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void SecondPlaceOnLevelTwoEarnsItsReward(){
		GameManager g = Race();
		MainMenu.currentlevel = 2;
		// One racer ahead of the player reads as second place.
		Racer.counter = 1;
		g.LevelComplete();
		Assert.Equal(100, PlayerPrefs.GetInt("Points"));
		Assert.Equal(g.timerText2.text, g.reactText.text);
	}

	[Fact]
	public void FinishingBehindThreeRacersFails(){
		GameManager g = Race();
		Do("wait 13");
		// "wait 0.4" runs 25 frames, so strokes come every 26 and the 44 gaps take 17.875 s, after
		// the racers at 12.5, 14.3 and 16.7 s.
		SwimToFinish("wait 0.4");
		Assert.Equal(3, Racer.counter);
		Assert.True(g.levelFailedPanel.activeSelf && !g.levelCompletePanel.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void RestartHomeAndContinueLoadTheirScenes(){
		GameManager g = Race();
		// "wait 0.1" runs 6 frames; the rebuilt race scene's player starts back at z 0.
		Do("wait 13", "right", "Pause", "restart", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotSame(g, GameManager.instance);
		Assert.Equal(0f, GameManager.instance.player.transform.position.z);

		Do("home");
		Assert.True(GameManager.instance.loadingPanel.activeSelf);
		Do("wait 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(MainMenu.instance.mainmenupanel.activeSelf);

		Do("Play", "select", "level 1", "wait 2", "continue", "wait 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(MainMenu.instance.levelselectionpanel.activeSelf && !MainMenu.instance.mainmenupanel.activeSelf);
	}
}
