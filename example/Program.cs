// The start: plays the Unity player's part for a main menu and one level. It builds each scene's
// objects with the real components and the fields the inspector would set, then plays as a player
// would: the logo, Play, level 1, the briefing and tutorial, the fight, the win and Continue.
using System;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// ui is rebuilt by both scene builders, logo only by the menu and enemy only by the level, so
    /// each is meaningful only after its scene has loaded.
    /// </summary>
    static UIController ui;
    static GameObject logo;
    static EnemHealth enemy;

    /// <summary>
    /// SetActive runs after parenting and sets only the object's own flag, so activeInHierarchy
    /// still follows the parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null)
            g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The GameObject's active flag is set before the component is added, which matters to
    /// EasyTween, whose constructor reads activeSelf to choose between open and closed.
    /// </summary>
    static T With<T>(string name, GameObject parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    static void Step(string what) => Console.WriteLine("> " + what);

    static void MainMenu()
    {
        var splash = Obj("Splash");
        logo = Obj("Logo", splash);
        logo.AddComponent<LogoAnim>().SoundObj = Obj("Sound", active: false);

        ui = With<UIController>("UIController");
        ui.MainMenu = Obj("MainMenu");
        // Both buttons are active when their EasyTween is added, so each tween starts open;
        // MainMenuAnimate plays only the tween of a button that is not active.
        var menuButtons = new[] { Obj("PlayBtn", ui.MainMenu), Obj("MoreBtn", ui.MainMenu) };
        foreach (GameObject button in menuButtons)
            button.AddComponent<EasyTween>();
        ui.MainMenu.AddComponent<MainMenuAnimate>().MainMenuBtn = menuButtons;
        ui.Loading = Obj("Loading", active: false);
        ui.LevelSelection = Obj("LevelSelection", active: false);
        // LevelSelection is inactive here, so this tween starts closed and its first
        // OpenCloseObjectAnimation shows the panel.
        ui.LevelSelection.AddComponent<EasyTween>();
        ui.LevelSelectionAnimate = Obj("LevelButtons", ui.LevelSelection);
        // LevelButtons is active in itself though its parent is not, and EasyTween reads
        // activeSelf, so this tween starts open.
        ui.LevelSelectionAnimate.AddComponent<EasyTween>();
        var levels = ui.LevelSelectionAnimate.AddComponent<LevelSelectionAnimate>();
        // All three level buttons start non-interactable; Main later reads the one at index 1 to
        // see whether level 2 was unlocked.
        levels.LevelCompletion = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            levels.LevelCompletion[i] = Obj("Level" + (i + 1), ui.LevelSelectionAnimate);
            levels.LevelCompletion[i].AddComponent<Button>().interactable = false;
        }
        ui.DescriptionText = With<Text>("Description", ui.LevelSelection);
        // One description for each of the three level buttons.
        ui.LevelDescription = new[] { "Stop the thugs downtown.", "Clear the docks.", "Take the warehouse." };
        ui.Selection = With<Button>("Play", ui.LevelSelection);
        ui.RateUsPopUp = Obj("RateUs", active: false);
        ui.WatchVideo = Obj("WatchVideo");
    }

    static void Level()
    {
        var hero = Obj("3rdPersonControllerMan", tag: "Player");
        hero.AddComponent<Animator>();
        // With the thug's default capsule (extents 0.5, 1, 0.5) 1.5 ahead, the box test overlaps
        // on z (1.5 < 1.5 + 0.5), and this trigger makes the pair send OnTriggerEnter in the first
        // physics step.
        var reach = hero.AddComponent<CapsuleCollider>();
        reach.isTrigger = true;
        reach.radius = 1.5f;
        hero.AddComponent<vTopDownController>().timeScale = 0;
        var fight = hero.AddComponent<PlayerFight>();
        var hand = Obj("RightHand", hero);
        hand.transform.localPosition = new Vector3(0, 0, 1);
        // The fist's box starts disabled, so physics skips it; once enabled, it sits 0.5 from the
        // thug against extents 0.5 + 0.5 and overlaps. It shares a root with the hero, so it never
        // pairs with the hero's capsule.
        var box = hand.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.enabled = false;
        hand.AddComponent<playerpunch>();
        fight.Hands = new[] { hand };

        var foe = Obj("Thug", tag: "En");
        foe.transform.position = new Vector3(0, 0, 1.5f);
        foe.AddComponent<Animator>();
        foe.AddComponent<CapsuleCollider>();
        Obj("bloodSplash", foe).AddComponent<ParticleSystem>();
        enemy = foe.AddComponent<EnemHealth>();
        enemy.EnemyHealthIm = With<Image>("ThugHealth", foe);
        enemy.DeathNotify = foe;

        var gm = With<GameManager>("GameManager");
        gm.AllKilledComplete = true;
        // Matches the single thug built above.
        gm.LevelEnemies = 1;
        gm.Character = hero;

        ui = With<UIController>("UIController");
        ui.Character = new[] { hero };
        ui.Winner = Obj("Winner", active: false);
        ui.Winner.AddComponent<EasyTween>();
        ui.Objective = Obj("Objective", active: false);
        ui.Objective.AddComponent<EasyTween>();
        // LoadingOverlay is active, so its tween starts open.
        ui.LoadingImage = With<EasyTween>("LoadingOverlay");
        ui.Texting = Obj("Briefing", ui.Objective);
        ui.Texting.AddComponent<Text>();
        // Inactive under an inactive Objective; both WriteMyText components get this same button.
        var ok = With<Button>("OK", ui.Objective, false);
        ui.Texting.AddComponent<WriteMyText>().OkBtn = ok.gameObject;
        ui.Conversation = new[] { "Thugs took the street. Knock them out." };
        ui.PlayerUI = Obj("PlayerUI", active: false);
        ui.PlayerTutorial = Obj("Tutorial", active: false);
        ui.TextEditorPlayer = Obj("TutorialText", ui.PlayerTutorial);
        ui.TextEditorPlayer.AddComponent<Text>();
        ui.TextEditorPlayer.AddComponent<WriteMyText>().OkBtn = ok.gameObject;
        ui.ConversationPlayer = new[] { "Move with the stick.", "Press Punch near a thug." };
        // Both start inactive; Main runs one tutorial step per entry.
        ui.GamePlayBtn = new[] { Obj("Stick", ui.PlayerUI, false), Obj("Punch", ui.PlayerUI, false) };
        foreach (GameObject button in ui.GamePlayBtn)
            button.AddComponent<TweenScale>();
        ui.OkayButton = With<Button>("TutorialOK", ui.PlayerTutorial);
        ui.SummaryPointsBar = Obj("Summary", active: false);
        ui.Timer = Obj("Timer", active: false);
        ui.Joy = Obj("Joy");
        // If UIController leaves Level_Success null, AddComponent fills it with an empty
        // UnityEvent, so AddListener has an event to add to.
        ui.Level_Success.AddListener(() => Step("Level_Success"));
    }

    static void Main()
    {
        Engine.Scenes = new[] { "MainMenu", "Level1" };
        // Each load first destroys every object of the previous scene, then this handler builds
        // the new one by build index.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Step("scene " + scene.name + " loaded");
            if (scene.buildIndex == 0)
                MainMenu();
            else
                Level();
        };
        // LoadScene only records the index. This Frame loads the menu, runs the handler, and in
        // the same frame sends Awake, OnEnable and Start to the new behaviours.
        SceneManager.LoadScene(0);
        Engine.Frame();

        Step("logo animation ends");
        // SendMessage calls OnAnimEnd at once on each behaviour of the logo, outside the frame
        // loop.
        logo.SendMessage("OnAnimEnd");
        Step("Play");
        ui.PlayGame();
        // 1.1 s at 0.02 s per frame is 55 frames.
        Engine.Run(1.1f);
        Step("level selection shown: " + ui.LevelSelection.activeSelf + "; level 1 chosen");
        ui.LevelSelected(1);
        Console.WriteLine(ui.DescriptionText.text);
        ui.PlayLevelSelected();
        Engine.Run(2.1f);

        Step("in " + SceneManager.GetActiveScene().name + ", waiting for the loading overlay and briefing");
        // 7 s is 350 frames.
        Engine.Run(7);
        Console.WriteLine("Briefing: " + ui.Texting.GetComponent<Text>().text);
        ui.ObjectiveOkay();
        // One OK per gameplay button: two waits of 2 s, 100 frames each.
        for (int i = 0; i < ui.GamePlayBtn.Length; i++)
        {
            Engine.Run(2);
            Console.WriteLine("Tutorial: " + ui.TextEditorPlayer.GetComponent<Text>().text);
            ui.PlayerOkay();
        }
        Step("tutorial done, timer shown: " + ui.Timer.activeSelf);

        // Runs until the thug's Animator has Death set or ten punches are spent; a parameter never
        // set reads as false.
        for (int punch = 1; !enemy.GetComponent<Animator>().GetBool("Death") && punch <= 10; punch++)
        {
            // PressKey arms P for the next frame only: Frame moves it into keyDown and clears the
            // pending key, so each press lasts one frame.
            Engine.PressKey(KeyCode.P);
            // 1.2 s is 60 frames.
            Engine.Run(1.2f);
            Step("punch " + punch + ", thug health " + enemy.EnemyHealthIm.fillAmount.ToString("0.0") + ", down: " + enemy.GetComponent<Animator>().GetBool("Death"));
        }
        Engine.Run(2.5f);
        Step("Winner shown: " + ui.Winner.activeSelf + ", LevelsComplete " + PlayerPrefs.GetInt("LevelsComplete"));

        Step("Continue");
        ui.Continue();
        Engine.Run(0.1f);
        Step("rate popup shown: " + ui.RateUsPopUp.activeSelf);
        var levels = ui.LevelSelectionAnimate.GetComponent<LevelSelectionAnimate>();
        // ui is the one built by the latest scene load; index 1 is the Level2 button, which
        // started non-interactable.
        bool unlocked = levels.LevelCompletion[1].GetComponent<Button>().interactable;
        Console.WriteLine("Result: " + (ui.LevelSelection.activeSelf && unlocked
            ? "level 1 won, back on the level selection with level 2 unlocked"
            : "the level was not completed"));
    }
}
