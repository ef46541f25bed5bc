/*
 * Checks gameplay components in the world, each built from the fewest objects it needs and driven
 * by Engine frames: a trigger pickup, the man-to-beast transformation, a follower that stops near
 * a dog and takes over after an enemy dies, a following camera, a thrown crate and a showcase that
 * swaps characters. Results are read from transforms, animator flags, active flags and event
 * counters.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void PickupFiresWhenThePlayerEnters()
	{
		// The player starts at x -5, outside the coin's trigger at x 5; moving it onto the coin
		// makes the two colliders overlap on the next frame.
		var player = Obj("Player", tag: "Player", x: -5);
		Add<BoxCollider>(player);
		var pickup = Obj("Coin", x: 5);
		Add<BoxCollider>(pickup).isTrigger = true;
		Add<Animator>(pickup);
		var item = Add<bl_MiniMapItem>(pickup);
		var points = Add<PointsScript>(pickup);
		var got = Count(points.Point_Invoke);
		Engine.Frame();
		player.transform.position = new Vector3(5, 0, 0.5f);
		Engine.Frame();
		Assert.Equal(1, got());
		Assert.False(item.enabled || pickup.activeSelf);
		// The player now stands along +x from the pickup and 3 units higher; the pickup turns to
		// yaw 90 with pitch 0, so only the horizontal direction counts.
		player.transform.position = new Vector3(10, 3, 0);
		points.AnimationPlay("Open");
		Assert.Equal(90f, pickup.transform.eulerAngles.y, 1);
		Assert.Equal(0f, pickup.transform.eulerAngles.x, 1);
		Assert.True(pickup.GetComponent<Animator>().GetBool("Open"));
	}

	[Fact]
	public void BeastModeSwapsTheForms()
	{
		var t = Add<Transformation>(Obj("Transformer"));
		t.Man = Obj("Man", x: 3);
		t.Beast = Obj("Beast", active: false);
		Add<Animator>(t.Man);
		Add<Animator>(t.Beast);
		t.ThirdPersonCamera = Obj("Camera");
		var camera = Add<v3rdPersonCamera>(t.ThirdPersonCamera);
		t.FrontCamera = Obj("Front", active: false);
		t.particles = Obj("Particles", active: false);
		Add<ParticleSystem>(t.particles);
		t.PlayerUI = Obj("PlayerUI");
		t.Minimap = Obj("Minimap");
		var canvas = Add<Canvas>(t.Minimap);
		t.TC = Obj("Touch");
		Add<TouchController>(t.TC).sticks = new[] { new TouchStick() };
		t.PlayBtn = new[] { Obj("Roar") };
		var roar = Add<Button>(t.PlayBtn[0]);
		roar.interactable = false;
		t.PickObjects = Add<Button>(Obj("Pick"));
		Engine.Frame();
		// The first changes are immediate: the transformation flag, hidden HUD and minimap canvas,
		// disabled stick GUI, front camera and particles.
		t.BeastMode();
		Assert.True(t.Man.GetComponent<Animator>().GetBool("Transformation"));
		Assert.False(canvas.enabled || t.PlayerUI.activeSelf);
		Assert.True(t.TC.GetComponent<TouchController>().sticks[0].disableGui);
		Assert.True(t.FrontCamera.activeSelf && t.particles.GetComponent<ParticleSystem>().isPlaying);
		// After 2 seconds the beast replaces the man, who becomes its child, and the camera
		// follows the beast; the HUD returns 0.5 seconds later.
		Engine.Run(2);
		Assert.True(t.Beast.activeSelf && !t.Man.activeSelf);
		Assert.Same(t.Beast.transform, camera.target);
		Assert.Same(t.Beast.transform, t.Man.transform.parent);
		Assert.True(roar.interactable);
		Assert.False(t.PickObjects.gameObject.activeSelf || t.PlayerUI.activeSelf);
		Engine.Run(0.5f);
		Assert.True(t.PlayerUI.activeSelf && canvas.enabled && !t.FrontCamera.activeSelf);
	}

	[Fact]
	public void DogFollowsAndBitesUntilTheEnemyDies()
	{
		var gm = Manager();
		var dog = Obj("Dog", z: 10);
		var follower = Obj("Follower");
		Add<Animator>(follower);
		// With a stopping distance of 4, the follower is expected to halt 3.9 to 5 units from the
		// dog at z 10.
		Add<NavMeshAgent>(follower).stoppingDistance = 4;
		Add<CapsuleCollider>(follower);
		var ai = Add<AICharacterControl>(follower);
		ai.enabled = false;
		var follow = Add<FollowDog>(follower);
		follow.dog = dog.transform;
		Engine.Run(3);
		float distance = Vector3.Distance(follower.transform.position, dog.transform.position);
		Assert.InRange(distance, 3.9f, 5);
		Assert.False(follower.GetComponent<Animator>().GetBool("EnemyMove"));

		EnemHealth enemy = Enemy("Wolf", z: 6);
		enemy.tag = "Enemy";
		enemy.DeathNotify = Obj("WolfZone", x: 50);
		Add<CapsuleCollider>(enemy.DeathNotify);
		enemy.PlayerFighting = Obj("Hero");
		Add<PlayerFight>(enemy.PlayerFighting);
		Add<Rigidbody>(enemy.gameObject).useGravity = false;
		// With hp at 0.5 the enemy is expected to die within one frame, which disables the
		// follower's collider and counts one defeat.
		enemy.hp = 0.5f;
		Engine.Frame();
		Assert.False(follower.GetComponent<CapsuleCollider>().enabled);
		Assert.Equal(1, gm.EnemyDefeated);
		// About a second later the AI controller replaces the follow script and the stopping
		// distance drops to 2.
		Engine.Run(1.1f);
		Assert.True(ai.enabled && !follow.enabled);
		Assert.Equal(2f, follower.GetComponent<NavMeshAgent>().stoppingDistance);
	}

	[Fact]
	public void CameraSettlesBehindAndAboveTheTarget()
	{
		var target = Obj("Target");
		// The target faces +x, so behind it means negative x.
		target.transform.rotation = Quaternion.Euler(0, 90, 0);
		var follow = Add<SmoothFollow>(Obj("Camera"));
		follow.target = target.transform;
		// After 5 seconds the camera is expected 10 units behind and 5 above the target, pitched
		// down 24 degrees and facing the same way.
		Engine.Run(5);
		Vector3 position = follow.transform.position;
		Assert.Equal(-10f, position.x, 1);
		Assert.Equal(5f, position.y, 1);
		Assert.Equal(24f, follow.transform.eulerAngles.x, 1);
		Assert.Equal(90f, follow.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void EnemyThrowsItsContainer()
	{
		var thrower = Add<ThrowObjectsByEnemy>(Obj("Thrower"));
		thrower.Container = Obj("Crate", thrower.gameObject, z: 1);
		var box = Add<BoxCollider>(thrower.Container);
		box.enabled = false;
		var body = Add<Rigidbody>(thrower.Container);
		body.useGravity = false;
		// Throwing detaches the crate, enables its collider and gravity and sets a velocity of 7
		// forward and 2 up.
		thrower.ThrowContainer();
		Assert.Null(thrower.Container.transform.parent);
		Assert.True(box.enabled && body.useGravity);
		Assert.Equal(7f, body.velocity.z);
		Assert.Equal(2f, body.velocity.y);
		Engine.Frame();
		Assert.True(thrower.Container.transform.position.z > 1.1f);
	}

	[Fact]
	public void ShowcaseCharactersTakeTurns()
	{
		var show = Add<InstantiateChar>(Obj("Showcase"));
		show.Character = new[] { Obj("Hero", active: false), Obj("Beast", active: false) };
		show.Pos1 = Obj("Pos1", x: 1);
		show.pos2 = Obj("Pos2", x: 2);
		Engine.Frame();
		// GameObject.Find returns only active objects, so it finds just the character being shown,
		// not the inactive ones.
		GameObject first = GameObject.Find("Hero");
		Assert.Equal(1f, first.transform.position.x);
		Assert.Equal(180f, first.transform.eulerAngles.y, 1);
		// By 9 seconds the first character is gone and the second stands at Pos2.
		Engine.Run(9);
		Assert.False(first);
		Assert.Equal(2f, GameObject.Find("Beast").transform.position.x);
	}
}
