/*
 * Drives combat scenarios in a simulated scene: the constructor gives every test a game manager, a
 * hero whose punching hand carries a disabled trigger box, and an enemy 1.5 units ahead. Tests
 * advance time with Engine.Frame and Engine.Run, or call hero and enemy methods directly, using
 * SendMessage for methods reached only by name. They then assert health values, animator bools,
 * enabled flags and the values of counters that Count returns. Paired runs such as 1.9 s then 0.2
 * s bracket a delay, checking that an effect is absent just before about two seconds and present
 * just after.
 */
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class FightTests : SceneTest
{
	readonly GameManager gm;
	readonly PlayerFight hero;
	readonly GameObject hand;
	readonly EnemHealth enemy;

	public FightTests()
	{
		gm = Manager();
		hero = Hero();
		// The hand is a child one unit ahead of the hero, so it moves with the hero; the enemy at
		// z 1.5 is close enough that the first test's punch lands.
		hand = Obj("Hand", hero.gameObject, z: 1);
		var box = Add<BoxCollider>(hand);
		box.isTrigger = true;
		// Starting disabled keeps the hand harmless between punches: the first test sees health
		// stay at 1 through half a second of idle frames.
		box.enabled = false;
		Add<playerpunch>(hand);
		hero.Hands = new[] { hand };
		enemy = Enemy("Enemy", z: 1.5f);
	}

	/// <summary>
	/// Builds a hittable car one unit ahead at the given x; its bar Image starts full at 1, and the
	/// tests read fillAmount as the car's remaining health.
	/// </summary>
	CarDamage Car(float x)
	{
		var car = Obj("Car", tag: "Vehicle", x: x, z: 1);
		Add<BoxCollider>(car);
		var damage = Add<CarDamage>(car);
		damage.EnemyHealthIm = Add<Image>(Obj("CarBar"));
		return damage;
	}

	[Fact]
	public void PunchHitsOnlyWhileTheHandIsOn()
	{
		Engine.Run(0.5f);
		Assert.Equal(1f, enemy.hp, 3);
		// A P press starts the punch; within 0.04 s health falls from 1 to 0.8, the blood splash
		// plays and HitToBody is set.
		Engine.PressKey(KeyCode.P);
		Engine.Run(0.04f);
		Assert.Equal(0.8f, enemy.hp, 3);
		Assert.True(enemy.transform.Find("bloodSplash").GetComponent<ParticleSystem>().isPlaying && enemy.GetComponent<Animator>().GetBool("HitToBody"));
		// After 1.5 s more the box is off again without further input, so each punch closes its
		// own hit window.
		Engine.Run(1.5f);
		Assert.False(hand.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void PunchKillsBystandersOnceAndDentsCars()
	{
		// The bystander at x 0.5 and the car at x -0.5 both sit one unit ahead, on either side of
		// the hand.
		var human = Obj("Walker", tag: "Human", x: 0.5f, z: 1);
		Add<CapsuleCollider>(human);
		Add<Animator>(human);
		Add<NormalHuman>(human);
		CarDamage car = Car(-0.5f);
		Engine.Frame();
		// Two punches 1.1 s apart: GameOverScore ends at 1, not 2, so the bystander counts once
		// across both, while the car's bar ends at 0.9.
		hero.Punching();
		Engine.Run(1.1f);
		hero.Punching();
		Engine.Frame();
		Assert.True(human.GetComponent<Animator>().GetBool("Death"));
		Assert.Equal(1, gm.GameOverScore);
		Assert.Equal(0.9f, car.EnemyHealthIm.fillAmount, 3);
		Assert.Contains(human, hero.Humans);
	}

	[Fact]
	public void EnemyDiesOnceWhenHealthRunsOut()
	{
		// With LevelEnemies at 2, this one defeat is not the last, and AllKilled stays at zero
		// below.
		gm.LevelEnemies = 2;
		enemy.damagevalue = 0.25f;
		var fist = Obj("Fist", enemy.gameObject);
		Add<BoxCollider>(fist);
		enemy.PunchingWays = new[] { fist };
		var chase = Add<EnemyFight>(enemy.gameObject);
		var counts = new[] { Count(enemy.HalfLife), Count(enemy.ThisKilled), Count(enemy.AllKilled), Count(enemy.NoOfKilled) };
		Engine.Frame();
		Assert.Contains(enemy.gameObject, hero.Enemies);
		// After three hits HalfLife has fired once and the collider is still on, so the enemy
		// lives; hits four and five kill it, and every death counter then reads 1 except
		// AllKilled.
		for (int hit = 0; hit < 3; hit++)
			enemy.EnemyDamage();
		Assert.Equal(1, counts[0]());
		Assert.True(enemy.GetComponent<CapsuleCollider>().enabled);
		enemy.EnemyDamage();
		enemy.EnemyDamage();
		Assert.Equal(new[] { 1, 1, 0, 1 }, counts.Select(c => c()));
		// Death turns off both the enemy's capsule and its fist's box and sets the Death bool.
		Assert.Equal(1, gm.EnemyDefeated);
		Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
		Assert.False(fist.GetComponent<BoxCollider>().enabled);
		Assert.True(enemy.GetComponent<Animator>().GetBool("Death"));
		// Cleanup shows one frame later: the blood splash is gone and the hero drops the enemy
		// from Enemies and CurrentTarget.
		Engine.Frame();
		Assert.Null(enemy.transform.Find("bloodSplash").GetComponent<ParticleSystem>());
		Assert.DoesNotContain(enemy.gameObject, hero.Enemies);
		Assert.Null(hero.CurrentTarget);
		Assert.False(chase.NotDead);
	}

	[Fact]
	public void CarOrDeathZoneKillsTwoSecondsLater()
	{
		// A gravity-free Car-tagged body placed on the enemy hits it in the first frame, after
		// which its tag reads Untagged.
		var car = Obj("Truck", tag: "Car", z: 1.5f);
		Add<BoxCollider>(car);
		Add<Rigidbody>(car).useGravity = false;
		EnemHealth fallen = Enemy("Fallen", x: 20);
		// Sharing enemy.AllKilled lets the one counter below see a call from either enemy; with
		// LevelEnemies at 2 it reads 1 after both are defeated.
		fallen.PlayerFighting = hero.gameObject;
		fallen.AllKilled = enemy.AllKilled;
		var allKilled = Count(enemy.AllKilled);
		gm.LevelEnemies = 2;
		// The Death-tagged pit trigger shares x 20 with the fallen enemy, so that enemy touches it
		// in the first frame.
		Add<BoxCollider>(Obj("Pit", tag: "Death", x: 20)).isTrigger = true;
		Engine.Frame();
		Assert.Equal("Untagged", car.tag);
		Assert.True(enemy.GetComponent<Animator>().GetBool("HitByCar"));
		Assert.True(fallen.GetComponent<Animator>().GetBool("Unconcious"));
		// Both deaths wait about two seconds: health is still 1 at 1.9 s and below zero for both
		// by 2.1 s.
		Engine.Run(1.9f);
		Assert.Equal(1f, enemy.hp);
		Engine.Run(0.2f);
		Assert.True(enemy.hp < 0 && fallen.hp < 0);
		Assert.Equal(2, gm.EnemyDefeated);
		Assert.Equal(1, allKilled());
	}

	[Fact]
	public void TransformedEnemyChasesToItsTarget()
	{
		enemy.TransformEnemyIntoHuman = false;
		// The agent stops within 1 unit of its destination; the target at z 12 is 10.5 units from
		// the enemy's start at z 1.5.
		Add<NavMeshAgent>(enemy.gameObject).stoppingDistance = 1;
		Add<Rigidbody>(enemy.gameObject).useGravity = false;
		var chase = Add<EnemyFight>(enemy.gameObject);
		chase.Target = Obj("Target", z: 12);
		var caught = Count(chase.Caught_Trigger);
		Engine.Frame();
		enemy.TransformEnemy();
		Engine.Run(1.1f);
		Assert.True(chase.caught);
		// If the agent keeps the stub's default speed of 3.5 units per second, the 9.5 units to
		// stopping range take about 2.7 s, so 4.1 s in all leaves time to arrive; caught was
		// already set at 1.1 s.
		Engine.Run(3);
		Assert.InRange(Vector3.Distance(enemy.transform.position, chase.Target.transform.position), 0, 1);
		Assert.Equal(1, caught());
		Assert.False(enemy.GetComponent<Animator>().GetBool("EnemyMove"));
		// After CaughtFalse and a new target at z 40, the enemy stays below z 12 for a second with
		// its capsule off; a chase at 3.5 units per second from about z 11 would pass z 12 within
		// that time.
		chase.CaughtFalse();
		chase.ChangeTarget(Obj("Far", z: 40));
		Engine.Run(1);
		Assert.True(enemy.transform.position.z < 12);
		Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
	}

	[Fact]
	public void PoliceChaseShootAndDieByBomb()
	{
		playerhealth player = Health(hero.gameObject);
		var police = Obj("Police", x: 4);
		Add<Animator>(police);
		// Stopping 2 units from the hero at the origin halts the police near x 2, the range
		// asserted below; from x 4 that is 2 units, about 0.6 s at 3.5 units per second.
		Add<NavMeshAgent>(police).stoppingDistance = 2;
		var health = Add<EnemHealth>(police);
		health.EnemyHealthIm = Add<Image>(Obj("PoliceBar"));
		health.BulletAudio = Obj("Gunshot");
		Add<AudioSource>(health.BulletAudio);
		health.PlayerFighting = hero.gameObject;
		// The Range child's capsule trigger of radius 3 carries PoliceShooting, and DeathNotify
		// points the health script at it.
		var range = Obj("Range", police);
		var zone = Add<CapsuleCollider>(range);
		zone.isTrigger = true;
		zone.radius = 3;
		var shooting = Add<PoliceShooting>(range);
		health.DeathNotify = range;
		shooting.Alis = police;
		shooting.Target = hero.gameObject;
		shooting.Gun = Obj("Gun", police);
		shooting.bullet = Obj("Bullet", active: false);
		Add<Rigidbody>(shooting.bullet).useGravity = false;
		var caught = Count(shooting.Caught_Trigger);
		Engine.Run(1);
		Assert.Equal(1, caught());
		Assert.InRange(police.transform.position.x, 1.9f, 2.1f);
		Assert.False(police.GetComponent<Animator>().GetBool("EnemyMove"));

		// Fire is sent by name; a Bullet then exists and the gunshot plays, and 0.12 s later the
		// player's health reads 97 and no Bullet remains.
		police.SendMessage("Fire");
		Assert.True(GameObject.Find("Bullet"));
		Assert.True(health.BulletAudio.GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.12f);
		Assert.Equal(97, player.hp);
		Assert.False(GameObject.Find("Bullet"));

		// A Bomb-tagged box at x 3 lies inside the 3-unit range around the police near x 2; one
		// frame kills the police and a second clears caught.
		Add<BoxCollider>(Obj("Bomb", tag: "Bomb", x: 3));
		Engine.Frame();
		Assert.False(shooting.NotDead);
		Assert.Equal(1, gm.EnemyDefeated);
		Engine.Frame();
		Assert.False(shooting.caught);
	}

	[Fact]
	public void EnemyPunchesWearDownAndKillThePlayer()
	{
		playerhealth player = Health(hero.gameObject);
		var hud = Add<Invector.UI.vHUDController>(Obj("HUD"));
		hud.damageImage = Add<Image>(hud.gameObject);
		hud.damageImage.enabled = false;
		var fist = Obj("EnemyFist", x: 1);
		Add<BoxCollider>(fist).isTrigger = true;
		Add<enemypunch>(fist);
		// The twin at x 30 names the hero as its Character; its health staying at 60 shows the
		// fist hurt only the object it touched.
		var twin = Health(Obj("Twin", x: 30));
		twin.Character = hero.gameObject;
		player.hp = 60;
		var gameOver = Count(UI.GameOverMenu);
		Engine.Frame();
		Assert.Equal(59, player.hp);
		Assert.Equal(60, twin.hp);
		Assert.True(hud.damaged && hud.damageImage.enabled);

		// Moving the fist out to x 9 and back makes each pass a new contact; with the MainChar
		// tag, two contacts starting from 4 health kill the player.
		hero.tag = "MainChar";
		player.hp = 4;
		for (int touch = 0; touch < 2; touch++)
		{
			fist.transform.position = new Vector3(9, 0, 0);
			Engine.Frame();
			fist.transform.position = new Vector3(1, 0, 0);
			Engine.Frame();
		}
		// Death sets DeathPl, hides PlayerUI and sets the enemy's Idle bool; the game over menu
		// then appears between 2.9 and 3.1 s later.
		Assert.True(hero.GetComponent<Animator>().GetBool("DeathPl"));
		Assert.True(player.PlayerDied);
		Assert.False(player.PlayerUI.activeSelf);
		Assert.True(enemy.GetComponent<Animator>().GetBool("Idle"));
		Engine.Run(2.9f);
		Assert.Equal(0, gameOver());
		Engine.Run(0.2f);
		Assert.Equal(1, gameOver());
	}

	[Fact]
	public void CarBurnsOutWhenItsHealthRunsOut()
	{
		CarDamage car = Car(20);
		hero.CurrentCarDestroy = car.gameObject;
		gm.LevelEnemies = 1;
		var counts = new[] { Count(car.ThisKilled), Count(car.AllKilled), Count(car.NoOfKilled), Count(car.Fire) };
		Engine.Frame();
		// FireWait is sent by name; the bar stays full through 0.9 s, and by 1.1 s the car's mass
		// is 500 and its bar hidden.
		hero.gameObject.SendMessage("FireWait");
		Engine.Run(0.9f);
		Assert.Equal(1f, car.EnemyHealthIm.fillAmount);
		Engine.Run(0.2f);
		Assert.Equal(500f, car.GetComponent<Rigidbody>().mass);
		Assert.False(car.EnemyHealthIm.enabled);
		// Damage of 1 empties the bar; the counters are read with no frame in between, and
		// ThisKilled, NoOfKilled and Fire read 1 while AllKilled stays 0 even with LevelEnemies at
		// 1.
		car.StartCoroutine(car.EnemyDamage(1f));
		Assert.Equal(new[] { 1, 0, 1, 1 }, counts.Select(c => c()));
	}

	[Fact]
	public void CarSmokesOnlyBetweenFortyAndFiftyPercent()
	{
		CarDamage car = Car(20);
		var smoke = Count(car.Smoke);
		Engine.Frame();
		// Whether the band is tested on the fill before or after the 0.1 of damage (0.7, 0.45,
		// 0.55 or 0.6, 0.35, 0.45), exactly one of the three lies between 0.4 and 0.5, so Smoke
		// fires once.
		foreach (float fill in new[] { 0.7f, 0.45f, 0.55f })
		{
			car.EnemyHealthIm.fillAmount = fill;
			car.StartCoroutine(car.EnemyDamage(0.1f));
			Engine.Run(1.1f);
		}
		Assert.Equal(1, smoke());
	}

	[Fact]
	public void RifleBulletHitsEnemiesAndWalls()
	{
		// Makes a trigger round at the given x and z 1.5: at x 0 it meets the enemy, at x 20 the
		// wall, at x 40 nothing.
		GameObject Round(float x)
		{
			var round = Obj("Round", x: x, z: 1.5f);
			Add<BoxCollider>(round).isTrigger = true;
			Add<RifleBullet>(round);
			return round;
		}
		GameObject hit = Round(0), stopped = Round(20), spent = Round(40);
		var wall = Obj("Wall", x: 20, z: 1.5f);
		wall.layer = LayerMask.NameToLayer("IgnoreWallClipping");
		Add<BoxCollider>(wall);
		// One frame: the enemy drops from 1 to 0.5 and bleeds, and both the hitting round and the
		// wall-stopped round are destroyed.
		Engine.Frame();
		Assert.Equal(0.5f, enemy.hp);
		Assert.True(enemy.transform.Find("bloodSplash").GetComponent<ParticleSystem>().isPlaying);
		Assert.False(hit);
		Assert.False(stopped);
		// A second hit takes health to exactly 0, and the log must hold no exception text from it.
		hit = Round(0);
		Engine.Frame();
		Assert.Equal(0f, enemy.hp);
		Assert.False(hit);
		Assert.DoesNotContain("Exception", Log);
		// The round that hit nothing survives 0.9 s and is gone by 1.1 s.
		Engine.Run(0.9f);
		Assert.True(spent);
		Engine.Run(0.2f);
		Assert.False(spent);
	}

	[Fact]
	public void SpecialAttackShakesTheCameraAndOpensTheDeathBox()
	{
		// The camera starts at x 0, z -10 with its shake disabled, so any later x offset comes
		// from the special attack.
		gm.ThirdPersonCam = Obj("ThirdPersonCam", z: -10);
		var shake = Add<CameraShake>(gm.ThirdPersonCam);
		shake.enabled = false;
		hero.SpecialMoveBtn = Add<Button>(Obj("Special"));
		hero.Air = Add<ParticleSystem>(Obj("Air", hero.gameObject));
		var deathBox = Add<BoxCollider>(Obj("Death", x: 50));
		deathBox.enabled = false;
		var special = Count(hero.specialMove_Trigger);
		Engine.Frame();
		// SpecialAttack locks the button; the SpecialAttackWait message, sent by name, unlocks it,
		// enables the death box, plays Air and fires specialMove_Trigger once.
		hero.SpecialAttack();
		Assert.False(hero.SpecialMoveBtn.interactable);
		hero.gameObject.SendMessage("SpecialAttackWait");
		Assert.True(hero.SpecialMoveBtn.interactable && deathBox.enabled && hero.Air.isPlaying);
		Assert.Equal(1, special());
		// One frame later the camera is off x 0; after 1.1 s the death box is closed and the
		// camera back at x 0, z -10.
		Engine.Frame();
		Assert.NotEqual(0f, gm.ThirdPersonCam.transform.position.x);
		Engine.Run(1.1f);
		Assert.False(deathBox.enabled);
		Assert.Equal(-10f, gm.ThirdPersonCam.transform.position.z);
		Assert.Equal(0f, gm.ThirdPersonCam.transform.position.x);
	}

	[Fact]
	public void HammerAndWeaponSwitch()
	{
		hero.HammerObject = Obj("Hammer", hero.gameObject, active: false);
		var hammerBox = Add<BoxCollider>(hero.HammerObject);
		hammerBox.enabled = false;
		hero.SwitchBtn = Add<Button>(Obj("Switch"));
		hero.Punch = Add<Button>(Obj("PunchBtn"));
		hero.CakeThrowBtn = Add<Button>(Obj("Cake"));
		Engine.Frame();
		// The hammer box is on at 2.9 s after HammerHit and off again by 3.1 s.
		hero.HammerHit();
		Engine.Run(2.9f);
		Assert.True(hammerBox.enabled);
		Engine.Run(0.2f);
		Assert.False(hammerBox.enabled);

		// The first switch hides the punch and cake buttons and locks the switch button until
		// HammerUse shows the hammer and unlocks it; a second switch and HammerUse go back to the
		// punch.
		hero.SwitchWeapon();
		Assert.False(hero.SwitchBtn.interactable || hero.Punch.gameObject.activeSelf || hero.CakeThrowBtn.gameObject.activeSelf);
		hero.HammerUse();
		Assert.True(hero.SwitchBtn.interactable && hero.HammerObject.activeSelf);
		hero.SwitchWeapon();
		hero.HammerUse();
		Assert.True(hero.Punch.gameObject.activeSelf && !hero.HammerObject.activeSelf);
		// While crouching, SwitchWeapon leaves the punch button shown and the switch button
		// usable.
		hero.GetComponent<vTopDownController>().crouch = true;
		hero.SwitchWeapon();
		Assert.True(hero.Punch.gameObject.activeSelf && hero.SwitchBtn.interactable);
	}

	[Fact]
	public void TimedMovesAndAnimationEvents()
	{
		hero.Loading = Add<EasyTween>(Obj("Loading", active: false));
		hero.NewPos = Obj("NewPos", x: 30);
		var counts = new[] { Count(hero.Crouch_Trigger), Count(hero.Mission_Three), Count(hero.FlashBack) };
		Engine.Frame();
		// Crouch fires its trigger at once and Mission_Three by 2.1 s.
		hero.Crouch();
		Assert.Equal(1, counts[0]());
		Engine.Run(2.1f);
		Assert.Equal(1, counts[1]());

		// ChangePosition shows Loading at once, moves the hero to NewPos at x 30 by 2.1 s and
		// hides Loading by 4.1 s.
		hero.ChangePosition();
		Assert.True(hero.Loading.gameObject.activeSelf);
		Engine.Run(2.1f);
		Assert.Equal(30f, hero.transform.position.x);
		Engine.Run(2);
		Assert.False(hero.Loading.gameObject.activeSelf);

		// FlashBackStory, sent by name, fires FlashBack within 4.1 s and leaves Loading hidden.
		hero.gameObject.SendMessage("FlashBackStory");
		Engine.Run(4.1f);
		Assert.Equal(1, counts[2]());
		Assert.False(hero.Loading.gameObject.activeSelf);

		// These three calls set the Bullet, Run and Wave bools with no frame needed.
		hero.BulletShooting();
		hero.AnimationPlay(true, "Run");
		hero.AnimationToPlay("Wave");
		Animator animator = hero.GetComponent<Animator>();
		Assert.True(animator.GetBool("Bullet") && animator.GetBool("Run") && animator.GetBool("Wave"));
	}

	[Fact]
	public void LaughKnocksOutListedEnemies()
	{
		hero.LaughAudio = Obj("Laugh");
		Add<AudioSource>(hero.LaughAudio);
		Add<ParticleSystem>(Obj("Smoke", hero.gameObject));
		var human = Obj("Walker", tag: "Human", x: -1);
		Add<CapsuleCollider>(human);
		Add<Animator>(human);
		var enemies = new[] { enemy, Enemy("Second", x: 1, z: 1) };
		foreach (EnemHealth listed in enemies)
		{
			Add<NavMeshAgent>(listed.gameObject);
			Add<EnemyFight>(listed.gameObject);
		}
		Engine.Frame();
		// The laugh plays at once, but the knockout waits about two seconds: health is still 1 at
		// 1.9 s, then both enemies and the bystander are unconscious and two defeats are counted.
		hero.LaughJoker();
		Assert.True(hero.LaughAudio.GetComponent<AudioSource>().isPlaying);
		Engine.Run(1.9f);
		Assert.Equal(1f, enemy.hp);
		Engine.Run(0.2f);
		Assert.All(enemies, e => Assert.True(e.GetComponent<Animator>().GetBool("unconscious")));
		Assert.True(human.GetComponent<Animator>().GetBool("unconscious"));
		Assert.Equal(2, gm.EnemyDefeated);
	}

	[Fact]
	public void PlayerNoticesWhatItTouches()
	{
		playerhealth player = Health(hero.gameObject);
		hero.DummyCharacter = Obj("Dummy", x: -30);
		Add<Animator>(hero.DummyCharacter);
		hero.Warehouse = Obj("Warehouse", x: -30, z: 10);
		hero.Cam = Obj("Cam");
		Add<SmoothFollow>(hero.Cam);
		var missions = new[] { Count(hero.Mission_One), Count(hero.Mission_Two) };
		Engine.Frame();
		// With the enemy in range at z 1.5 neither Detection nor slow motion is on; moving it to z
		// 20 empties Enemies and turns both on in one frame.
		Assert.False(hero.Detection || hero.slowmoa_active);
		enemy.transform.position = new Vector3(0, 0, 20);
		Engine.Frame();
		Assert.Empty(hero.Enemies);
		Assert.True(hero.Detection && hero.slowmoa_active);

		// Boxes tagged FinalPoint and FinalPoint2 at the hero's position fire Mission_One and
		// Mission_Two once each, point the camera at the dummy and make it walk.
		Add<BoxCollider>(Obj("Point", tag: "FinalPoint"));
		Add<BoxCollider>(Obj("Point2", tag: "FinalPoint2"));
		Engine.Frame();
		Assert.All(missions, m => Assert.Equal(1, m()));
		Assert.Same(hero.DummyCharacter.transform, hero.Cam.GetComponent<SmoothFollow>().target);
		Assert.True(hero.DummyCharacter.GetComponent<Animator>().GetBool("Walk"));
		// The warehouse lies 10 units straight along +z from the dummy at x -30, and a y angle of
		// 0 matches facing it.
		Assert.Equal(0f, hero.DummyCharacter.transform.eulerAngles.y, 1);

		// A Death-tagged box one unit to the side kills the player in a single frame.
		Add<BoxCollider>(Obj("Lava", tag: "Death", x: 1));
		Engine.Frame();
		Assert.True(player.PlayerDied);
	}
}
