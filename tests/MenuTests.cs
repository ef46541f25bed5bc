/*
 * Drives the menu and in-level UIController flows through their public button handlers: splash,
 * level selection, rate popup, unlocks, level loading, briefing and tutorial, pause and scene
 * changes. MainMenu and Level build the object hierarchies that the controller's fields point at
 * and store the controller in ui, and MainMenu also stores levels, so each test calls one of them
 * before using those fields. Results are read from active flags, button interactability,
 * PlayerPrefs, captured console output such as the ad and OpenURL lines, and event counters.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	UIController ui;
	LevelSelectionAnimate levels;

	/// <summary>
	/// Wires a minimal main menu into the controller's fields. All four level buttons start
	/// non-interactable, so any that become interactable were unlocked by the code under test. The
	/// closing frame runs after every field is set.
	/// </summary>
	void MainMenu()
	{
		ui = Add<UIController>(Obj("UIController"));
		ui.MainMenu = Obj("MainMenu");
		var buttons = new[] { Obj("PlayBtn", ui.MainMenu), Obj("MoreBtn", ui.MainMenu) };
		Add<EasyTween>(buttons[0]);
		Add<EasyTween>(buttons[1]);
		Add<MainMenuAnimate>(ui.MainMenu).MainMenuBtn = buttons;
		ui.Loading = Obj("Loading", active: false);
		ui.LevelSelection = Obj("LevelSelection", active: false);
		Add<EasyTween>(ui.LevelSelection);
		ui.LevelSelectionAnimate = Obj("LevelButtons", ui.LevelSelection);
		Add<EasyTween>(ui.LevelSelectionAnimate);
		levels = Add<LevelSelectionAnimate>(ui.LevelSelectionAnimate);
		levels.LevelCompletion = new GameObject[4];
		for (int i = 0; i < 4; i++)
			Add<Button>(levels.LevelCompletion[i] = Obj("Level" + i, ui.LevelSelectionAnimate)).interactable = false;
		ui.DescriptionText = Add<Text>(Obj("Description"));
		ui.LevelDescription = new[] { "Docks", "Market", "Warehouse", "Bridge" };
		ui.Selection = Add<Button>(Obj("Play"));
		ui.RateUsPopUp = Obj("RateUs", active: false);
		ui.WatchVideo = Obj("WatchVideo");
		Engine.Frame();
	}

	/// <summary>
	/// One flag per level button, in LevelCompletion order, true when the button is interactable.
	/// </summary>
	bool[] Unlocked() => System.Array.ConvertAll(levels.LevelCompletion, b => b.GetComponent<Button>().interactable);

	[Fact]
	public void LogoEndShowsAdsAndSoundOnce()
	{
		var splash = Obj("Splash");
		var logo = Add<LogoAnim>(Obj("Logo", splash));
		logo.SoundObj = Obj("Sound", active: false);
		Engine.Frame();
		// The animation end is delivered by SendMessage, the way an animation event would call it.
		logo.gameObject.SendMessage("OnAnimEnd");
		Assert.True(logo.SoundObj.activeSelf && !splash.activeSelf);
		Assert.Contains("Ads: banner 7\nAds: interstitial 0", Log);
		// This second splash is never sent OnAnimEnd, yet it hides after one frame, so the first
		// end is remembered across instances; SceneTest resets LogoAnim.OnAnimDone before each
		// test.
		var again = Obj("Splash");
		Add<LogoAnim>(Obj("Logo", again)).SoundObj = Obj("Sound", active: false);
		Engine.Frame();
		Assert.False(again.activeSelf);
	}

	[Fact]
	public void PlayOpensLevelSelectionAndBackClosesIt()
	{
		MainMenu();
		Assert.False(ui.Selection.interactable);
		// The round trip runs twice, so closing level selection must leave the menu ready to open
		// it again.
		for (int visit = 0; visit < 2; visit++)
		{
			ui.PlayGame();
			// The menu is still shown at 0.9 seconds and gone by 1.1, so the switch waits for
			// roughly a second of tweening.
			Engine.Run(0.9f);
			Assert.True(ui.MainMenu.activeSelf);
			Engine.Run(0.2f);
			Assert.True(!ui.MainMenu.activeSelf && ui.LevelSelection.activeSelf);
			ui.Back();
			Assert.False(ui.LevelSelection.activeSelf);
			Engine.Run(2.1f);
			Assert.True(ui.MainMenu.activeSelf);
			Assert.All(ui.MainMenu.GetComponent<MainMenuAnimate>().MainMenuBtn, b => Assert.True(b.activeSelf));
		}
	}

	[Fact]
	public void ReturnOpensLevelSelectionAndBackReplaysTheMenu()
	{
		MainMenu();
		// The static flag marks a return from a level; one frame later the menu opens straight to
		// level selection with its buttons already shown.
		UIController.BackFromGame = true;
		Engine.Frame();
		Assert.True(ui.LevelSelection.activeSelf && !ui.MainMenu.activeSelf);
		var menu = ui.MainMenu.GetComponent<MainMenuAnimate>();
		Assert.True(menu.Starter && menu.MainMenuBtn[0].activeSelf);
		ui.Back();
		Assert.False(ui.LevelSelection.activeSelf);
		Engine.Run(2.1f);
		Assert.True(ui.MainMenu.activeSelf && menu.Starter && menu.MainMenuBtn[0].activeSelf);
	}

	[Fact]
	public void RatePopupOnlyForOddLevelsUntilRatedAndStorePagesOpen()
	{
		MainMenu();
		// Each tuple is (saved level, saved RateUs, popup expected): level 2 shows nothing, level
		// 3 shows the popup, and level 3 after rating shows nothing.
		foreach (var (level, rated, shown) in new[] { (2, 0, false), (3, 0, true), (3, 1, false) })
		{
			PlayerPrefs.SetInt("Level", level);
			PlayerPrefs.SetInt("RateUs", rated);
			ui.RateUsPopUp.SetActive(false);
			UIController.BackFromGame = true;
			Engine.Frame();
			Assert.Equal(shown, ui.RateUsPopUp.activeSelf);
		}
		// Both store links go through OpenURL and are checked in the log; RateUs also saves 1
		// under "RateUs" and closes the popup.
		ui.RateUsPopUp.SetActive(true);
		ui.RateUs();
		ui.MoreBtn();
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.simulator", Log);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.False(ui.RateUsPopUp.activeSelf);
	}

	[Fact]
	public void UnlocksFollowLevelsCompleteAndRewards()
	{
		// A saved LevelsComplete of 1 unlocks the first two buttons, one more than the count.
		PlayerPrefs.SetInt("LevelsComplete", 1);
		MainMenu();
		ui.LevelSelection.SetActive(true);
		Engine.Frame();
		Assert.Equal(new[] { true, true, false, false }, Unlocked());
		ui.RewardedVideoWatch();
		// The rewarded unlock lands between 0.9 and 1.1 seconds after the video call.
		Engine.Run(0.9f);
		Assert.False(Unlocked()[2]);
		Engine.Run(0.2f);
		Assert.True(Unlocked()[2]);
		// After three more rewards the saved count reads 4, equal to the number of buttons, and
		// every button is unlocked.
		levels.RewardComplete();
		levels.RewardComplete();
		levels.RewardComplete();
		Assert.Equal(4, PlayerPrefs.GetInt("LevelsComplete"));
		Assert.All(Unlocked(), Assert.True);

		// LevelSelectionAnimation is expected to activate every object in LevelSelectionBtn.
		levels.LevelSelectionBtn = new[] { Obj("Tweened", active: false) };
		Add<EasyTween>(levels.LevelSelectionBtn[0]);
		levels.LevelSelectionAnimation();
		Assert.True(levels.LevelSelectionBtn[0].activeSelf);
	}

	[Fact]
	public void ChosenLevelLoadsAfterTheLoadingScreen()
	{
		MainMenu();
		ui.LevelSelection.SetActive(true);
		// The argument is one-based: 2 selects "Market", the second description, saves Level 2 and
		// enables Play.
		ui.LevelSelected(2);
		Assert.Equal("Market", ui.DescriptionText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.True(ui.Selection.interactable);
		// Play hides the banner, shows an interstitial and hides the level buttons; after 2
		// seconds the loading screen is up, and the frame after that loads build index 2.
		ui.PlayLevelSelected();
		Assert.Contains("Ads: banner hidden\nAds: interstitial 2", Log);
		Assert.False(ui.LevelSelectionAnimate.activeSelf);
		Engine.Run(2);
		Assert.True(ui.Loading.activeSelf && !ui.LevelSelection.activeSelf);
		Engine.Frame();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void LevelSelectedIsOneBasedAndUnlockAllEnablesEveryButton()
	{
		MainMenu();
		ui.LevelSelected(1);
		Assert.Equal("Docks", ui.DescriptionText.text);
		// 0 reads index -1 of the descriptions, so it throws.
		Assert.Throws<System.IndexOutOfRangeException>(() => ui.LevelSelected(0));
		levels.UnlockedAllLevels();
		Assert.All(Unlocked(), Assert.True);
	}

	/// <summary>
	/// Builds an in-level setup: build index 1 is loaded as the active scene, then the manager and
	/// controller are added to it. The hero starts at time scale 0 so the test can see the briefing
	/// restore it. The briefing and tutor writers share one OK button.
	/// </summary>
	UIController Level(vTopDownController hero)
	{
		InLevel(1);
		Manager();
		ui = UI;
		ui.Character = new[] { hero.gameObject };
		hero.timeScale = 0;
		ui.Objective = Obj("Objective", active: false);
		Add<EasyTween>(ui.Objective);
		var ok = Obj("OK", active: false);
		Add<Button>(ok);
		ui.Texting = Obj("Briefing");
		Add<Text>(ui.Texting);
		Add<WriteMyText>(ui.Texting).OkBtn = ok;
		ui.Conversation = new[] { "Go." };
		ui.TextEditorPlayer = Obj("Tutor");
		Add<Text>(ui.TextEditorPlayer);
		Add<WriteMyText>(ui.TextEditorPlayer).OkBtn = ok;
		ui.ConversationPlayer = new[] { "Move", "Punch" };
		ui.GamePlayBtn = new[] { Obj("Stick", active: false), Obj("PunchBtn", active: false) };
		Add<TweenScale>(ui.GamePlayBtn[0]);
		Add<TweenScale>(ui.GamePlayBtn[1]);
		return ui;
	}

	[Fact]
	public void LevelStartsWithTheBriefing()
	{
		var hero = Add<vTopDownController>(Obj("Hero"));
		Level(hero).LoadingImage = Add<EasyTween>(Obj("Overlay"));
		var start = Count(ui.Start_mission);
		Engine.Frame();
		// The overlay is still shown at 2.9 seconds and gone by 3.1, when the hero's time scale
		// returns to 1 and the objective appears.
		Engine.Run(2.9f);
		Assert.True(ui.LoadingImage.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(ui.LoadingImage.gameObject.activeSelf);
		Assert.Equal(1f, hero.timeScale);
		Assert.True(ui.Objective.activeSelf);
		// 1.3 seconds is enough to type the two-character briefing and show OK.
		Engine.Run(1.3f);
		Assert.Equal("Go.", ui.Texting.GetComponent<Text>().text);
		Assert.True(ui.Texting.GetComponent<WriteMyText>().OkBtn.activeSelf);
		// With the tutorial turned off, confirming the objective shows the punch button without
		// its scale tween.
		ui.GetPlayerTutorial = false;
		ui.ObjectiveOkay();
		Assert.True(ui.GamePlayBtn[1].activeSelf);
		Assert.False(ui.GamePlayBtn[1].GetComponent<TweenScale>().enabled);
		Assert.Equal(1, start());
	}

	[Fact]
	public void TutorialStepsThroughTheButtons()
	{
		var hero = Add<vTopDownController>(Obj("Hero"));
		Level(hero);
		ui.PlayerUI = Obj("PlayerUI", active: false);
		ui.PlayerTutorial = Obj("Tutorial", active: false);
		ui.OkayButton = Add<Button>(Obj("TutorOK"));
		ui.SummaryPointsBar = Obj("Summary", active: false);
		ui.Timer = Obj("Timer", active: false);
		ui.Joy = Obj("Joy");
		var done = Count(ui.ObjectiveComplete_Trigger);
		Engine.Frame();
		// With the tutorial left on, confirming the objective shows the stick and the tutorial
		// panel in place of the objective.
		ui.ObjectiveOkay();
		Assert.True(ui.GamePlayBtn[0].activeSelf && ui.PlayerTutorial.activeSelf && !ui.Objective.activeSelf);
		// The first confirm hides the stick, locks OK and sets its tween to Once; 0.5 seconds
		// later the second line "Punch" is typed.
		ui.PlayerOkay();
		Assert.False(ui.GamePlayBtn[0].activeSelf || ui.OkayButton.interactable);
		Assert.Equal(UITweener.Style.Once, ui.GamePlayBtn[0].GetComponent<TweenScale>().style);
		Engine.Run(0.5f);
		Assert.Equal("Punch", ui.TextEditorPlayer.GetComponent<Text>().text);
		Assert.Equal(0, done());
		// Confirming the last line ends the tutorial: the HUD comes up, the joystick hides,
		// movement locks and ObjectiveComplete_Trigger fires once.
		ui.PlayerOkay();
		Assert.True(ui.SummaryPointsBar.activeSelf && ui.Timer.activeSelf && ui.GamePlayBtn[0].activeSelf);
		Assert.False(ui.PlayerTutorial.activeSelf || ui.Joy.activeSelf);
		Assert.True(hero.LockMovement);
		Assert.Equal(1, done());
	}

	[Fact]
	public void TypingSpeedsUpAfterChangeValue()
	{
		var g = Obj("Text");
		var text = Add<Text>(g);
		var writer = Add<WriteMyText>(g);
		writer.OkBtn = Obj("OK", active: false);
		Add<Button>(writer.OkBtn);
		writer.Skip = Add<Button>(Obj("Skip"));
		// The first character is shown as soon as the coroutine starts; the next comes after one
		// 0.1-second delay.
		writer.StartCoroutine(writer.writetheText(text, "Hello", 0.1f));
		Assert.Equal("H", text.text);
		Engine.Run(0.1f);
		Assert.Equal("He", text.text);
		// ChangeValue disables Skip and speeds typing up: the last three characters arrive within
		// 0.18 seconds, faster than 0.1 each.
		writer.ChangeValue();
		Assert.False(writer.Skip.interactable);
		Engine.Run(0.18f);
		Assert.Equal("Hello", text.text);
		Assert.True(writer.OkBtn.activeSelf);
	}

	[Fact]
	public void PaperAndNotNowFireTheirEvents()
	{
		MainMenu();
		ui.Texts = new[] { Obj("Line") };
		var fired = new[] { Count(ui.NotNow_Trigger), Count(ui.Paper_Trigger) };
		// Each call fires its own event once, and after both calls the line object is hidden.
		ui.NotNow();
		ui.ClosePaper();
		Assert.False(ui.Texts[0].activeSelf);
		Assert.All(fired, f => Assert.Equal(1, f()));
	}

	[Fact]
	public void PauseResumeAndGameOverScreen()
	{
		var hero = Add<vTopDownController>(Obj("Hero"));
		Level(hero);
		var events = new[] { Count(ui.PausePlayer_Events), Count(ui.ResumePlayer_Events), Count(ui.GameOverMenu) };
		// Pausing sets the hero's time scale to 0, shows an interstitial and logs an analytics
		// event named after the loaded scene, Level1.
		ui.PausePlayer();
		Assert.Equal(0f, hero.timeScale);
		Assert.Contains("Ads: interstitial 3", Log);
		Assert.Contains("LevelDesignEvents Level1 : PauseClicked", Log);
		ui.ResumingPlayer();
		Assert.Equal(1f, hero.timeScale);
		ui.GameOverScreen();
		Assert.Equal(0f, hero.timeScale);
		Assert.All(events, e => Assert.Equal(1, e()));
	}

	[Fact]
	public void RetryAndLeavingLoadScenes()
	{
		var hero = Add<vTopDownController>(Obj("Hero"));
		Level(hero).PauseMenu = new[] { Obj("PausePanel") };
		// Retry hides the pause panel and reloads the current scene within about a second, which
		// destroys the controller, so ui then converts to false.
		ui.Retry();
		Assert.False(ui.PauseMenu[0].activeSelf);
		Engine.Run(1.1f);
		Assert.False(ui);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		// The reload removed every object, so a new manager and controller are added;
		// MainMenuScene switches scenes between 1.9 and 2.1 seconds.
		Manager();
		UI.MainMenuScene();
		Engine.Run(1.9f);
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
		Engine.Run(0.2f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

		InLevel(1);
		Manager();
		// Continue reaches the main menu on the next frame and sets BackFromGame, which opens
		// level selection as in the return test.
		UI.Continue();
		Engine.Frame();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.True(UIController.BackFromGame);
	}
}
