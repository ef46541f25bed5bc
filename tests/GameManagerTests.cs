/*
 * Exercises level flow around GameManager: Level builds a fresh scene for a build index with
 * manager, hero, UI, cameras and PlayerUI, then runs one frame, and every test calls it before
 * touching gm, hero or ui. Tests then call increment, death and camera methods or launch a
 * projectile through Throw, and check trigger counters, the LevelsComplete value in PlayerPrefs,
 * log lines and time scales.
 */
using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class GameManagerTests : SceneTest
{
	GameManager gm;
	UIController ui;
	vTopDownController hero;

	/// <summary>
	/// Can be called twice in one test: the second call enters the new level and replaces gm, hero
	/// and ui, as the LevelsComplete test does with level 15.
	/// </summary>
	void Level(int buildIndex)
	{
		InLevel(buildIndex);
		gm = Manager();
		hero = Hero().GetComponent<vTopDownController>();
		ui = UI;
		ui.Character = new[] { hero.gameObject };
		ui.Winner = Obj("Winner", active: false);
		Add<EasyTween>(ui.Winner);
		gm.AllKilledComplete = true;
		gm.Character = hero.gameObject;
		gm.ThirdPersonCam = Obj("ThirdPersonCam");
		gm.MainCam = Obj("MainCam", active: false);
		// MainCam starts inactive with its Camera disabled, so the slow-motion and projectile
		// tests can see it switch on.
		Add<Camera>(gm.MainCam).enabled = false;
		Add<SmoothFollow>(gm.MainCam);
		gm.PlayerUI = Obj("PlayerUI");
		Engine.Frame();
	}

	[Fact]
	public void LastGoalWinsTheLevel()
	{
		Level(3);
		// Every total is 1, so each single increment completes its goal; the calls come in mixed
		// order and each trigger fires exactly once.
		gm.LevelEnemies = gm.MissionsTotal = gm.TotalBoxes = gm.TotalChemicals = 1;
		var fired = new[] { Count(gm.Enemies_Trigger), Count(gm.Mission_Trigger), Count(gm.Boxes_Trigger),
			Count(gm.Chemicals_Trigger), Count(gm.Submit_Trigger), Count(ui.Level_Success) };
		gm.BoxesIncrement();
		gm.SubmitResult();
		gm.ChemicalIncrement();
		gm.MissionIncrement();
		gm.EnemyIncrement();
		// About two seconds after the last goal the Winner panel shows, movement locks,
		// LevelsComplete becomes 3 for level 3 and the ad and progression lines are logged; two
		// more seconds set the hero's time scale to 0.
		Engine.Run(2.1f);
		Assert.True(ui.Winner.activeSelf && hero.LockMovement);
		Assert.All(fired, f => Assert.Equal(1, f()));
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsComplete"));
		Assert.Contains("Ads: interstitial 4", Log);
		Assert.Contains("LevelProgression Completed Level3", Log);
		Engine.Run(2);
		Assert.Equal(0f, hero.timeScale);
		gm.TimeZeroDone();
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void WinRaisesLevelsCompleteOnlyBelowFifteenAndShowsOneAd()
	{
		// LevelsComplete starts at 5: a win on level 2 leaves it at 5, and a win on level 15 also
		// leaves it at 5.
		PlayerPrefs.SetInt("LevelsComplete", 5);
		Level(2);
		gm.EnemyIncrement();
		gm.PlayerDied();
		Engine.Run(2.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsComplete"));
		// Splitting on interstitial gives one segment after each logged ad; exactly one starting
		// with " 4" means one such ad despite the PlayerDied call.
		Assert.Single(Log.Split("interstitial"), s => s.StartsWith(" 4"));
		Level(15);
		gm.EnemyIncrement();
		Engine.Run(2.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsComplete"));
	}

	[Fact]
	public void MissionTriggerFiresOnTheLastMission()
	{
		Level(1);
		gm.MissionsTotal = 2;
		var fired = Count(gm.Mission_Trigger);
		// With two missions the trigger waits for the second increment.
		gm.MissionIncrement();
		Assert.Equal(0, fired());
		gm.MissionIncrement();
		Assert.Equal(1, fired());
	}

	[Fact]
	public void DummyAndChangePlayerCountMissions()
	{
		Level(1);
		var dummy = Obj("Dummy", x: 10);
		Add<BoxCollider>(dummy);
		Add<DummyCharacter>(dummy);
		var warehouse = Obj("Warehouse", tag: "Warehouse", x: 10, z: 20);
		Add<BoxCollider>(warehouse).isTrigger = true;
		var change = Add<ChangePlayer>(Obj("Change"));
		change.Hero = Obj("Hero", active: false);
		change.Beast = Obj("Beast");
		Engine.Frame();
		// Moving the Warehouse trigger onto the dummy completes one mission next frame and hides
		// the dummy; 3 s later Hero shows and Beast hides, and 2.1 s after that a second mission
		// is counted.
		warehouse.transform.position = dummy.transform.position;
		Engine.Frame();
		Assert.Equal(1, gm.MissionsCompleted);
		Assert.False(dummy.activeSelf);
		Engine.Run(3);
		Assert.True(change.Hero.activeSelf && !change.Beast.activeSelf);
		Engine.Run(2.1f);
		Assert.Equal(2, gm.MissionsCompleted);
	}

	[Fact]
	public void ThiefAtTheExitEndsTheGame()
	{
		Level(1);
		gm.GameOverTotal = 1;
		var menu = Count(ui.GameOverMenu);
		var exit = Obj("Exit", x: 10);
		Add<BoxCollider>(exit).isTrigger = true;
		Add<GameOver>(exit);
		var thief = Obj("Thief", tag: "Thief", x: 10);
		// The thief gets its collider only after the first frame, so its contact with the exit
		// begins in the second.
		Engine.Frame();
		Add<BoxCollider>(thief);
		Engine.Frame();
		// The thief counts once and loses its tag; 2 s later the game over menu opens, movement
		// locks and a Failed line is logged, and 2 s more set the hero's time scale to 0.
		Assert.Equal(1, gm.GameOverScore);
		Assert.Equal("Untagged", thief.tag);
		Engine.Run(2);
		Assert.Equal(1, menu());
		Assert.True(hero.LockMovement);
		Assert.Contains("LevelProgression Failed Level1", Log);
		Engine.Run(2);
		Assert.Equal(0f, hero.timeScale);
	}

	[Fact]
	public void SlowMotionAndCameraBack()
	{
		Level(1);
		// Slow motion enables the main Camera, hides the third-person camera and PlayerUI and
		// halves the hero's time scale; PlayerUI returns within 2.1 s, and BananaCameraOff
		// restores the cameras and a time scale of 1.
		gm.SlowMoActive();
		Assert.True(gm.MainCam.GetComponent<Camera>().enabled);
		Assert.False(gm.ThirdPersonCam.activeSelf || gm.PlayerUI.activeSelf);
		Assert.Equal(0.5f, hero.timeScale);
		Engine.Run(2.1f);
		Assert.True(gm.PlayerUI.activeSelf);
		gm.BananaCameraOff();
		Assert.True(gm.ThirdPersonCam.activeSelf && !gm.MainCam.activeSelf);
		Assert.Equal(1f, hero.timeScale);
	}

	/// <summary>
	/// Fires one projectile: the Banana template is built inactive with a gravity-free trigger body
	/// and a Peel renderer, and the BulletFire message launches it from the Gun one unit ahead; the
	/// returned object is the one the main camera follows.
	/// </summary>
	GameObject Throw()
	{
		var fight = hero.GetComponent<PlayerFight>();
		fight.Gun = Obj("Gun", hero.gameObject, z: 1);
		fight.bullet = Obj("Banana", active: false);
		Add<Rigidbody>(fight.bullet).useGravity = false;
		Add<BoxCollider>(fight.bullet).isTrigger = true;
		Add<bulletscript>(fight.bullet);
		Add<MeshRenderer>(Obj("Peel", fight.bullet));
		hero.gameObject.SendMessage("BulletFire");
		return GameObject.Find("Banana");
	}

	[Fact]
	public void ThrownProjectileTransformsTheEnemy()
	{
		Level(1);
		// The enemy 60 units ahead lies in the projectile's path; by 2.5 s its green smoke plays
		// and the banana's renderer hides, by 3.3 s the banana is gone and the third-person camera
		// back, and by 4.3 s the citizen replaces the enemy and one defeat is counted.
		EnemHealth enemy = Enemy("Thug", z: 60);
		enemy.NormalChar = Obj("Citizen", active: false);
		enemy.GreenSmoke = Obj("GreenSmoke", enemy.gameObject);
		Add<ParticleSystem>(enemy.GreenSmoke);
		var item = Add<bl_MiniMapItem>(enemy.gameObject);
		GameObject banana = Throw();
		Assert.Same(banana.transform, gm.MainCam.GetComponent<SmoothFollow>().target);
		Assert.True(gm.MainCam.activeSelf && !gm.ThirdPersonCam.activeSelf);
		Engine.Run(2.5f);
		Assert.True(enemy.GreenSmoke.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(banana.GetComponentInChildren<MeshRenderer>().enabled);
		Engine.Run(0.8f);
		Assert.False(banana);
		Assert.True(gm.ThirdPersonCam.activeSelf);
		Engine.Run(1);
		Assert.True(enemy.NormalChar.activeSelf);
		Assert.False(enemy.gameObject.activeSelf || item.enabled);
		Assert.Equal(1, gm.EnemyDefeated);
	}

	[Fact]
	public void ProjectileEndsOnAWallOrAfterThreeSeconds()
	{
		Level(1);
		// A wall at z 6 on the IgnoreWallClipping layer ends the first projectile within 0.5 s;
		// with the wall destroyed, the second lasts past 2.9 s and is gone by 3.1 s.
		var wall = Obj("Wall", z: 6);
		wall.layer = LayerMask.NameToLayer("IgnoreWallClipping");
		Add<BoxCollider>(wall);
		GameObject banana = Throw();
		Engine.Run(0.5f);
		Assert.False(banana);
		Assert.True(gm.ThirdPersonCam.activeSelf);
		Object.Destroy(wall);
		banana = Throw();
		Engine.Run(2.9f);
		Assert.True(banana);
		Engine.Run(0.2f);
		Assert.False(banana);
		Assert.True(gm.ThirdPersonCam.activeSelf);
	}
}
