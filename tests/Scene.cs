using System;
using System.IO;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene with no saved prefs.</summary>
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		UIController.BackFromGame = false;
		LogoAnim.OnAnimDone = false;
		Engine.Scenes = new[] { "MainMenu" }.Concat(Enumerable.Range(1, 15).Select(i => "Level" + i)).ToArray();
		Console.SetOut(log);
	}

	public void Dispose() => Console.SetOut(console);

	protected string Log => log.ToString();

	protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true, float x = 0, float z = 0)
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, 0, z);
		g.SetActive(active);
		return g;
	}

	protected static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

	/// <summary>Counts the calls of an inspector event.</summary>
	protected static Func<int> Count(UnityEvent e)
	{
		int calls = 0;
		e.AddListener(() => calls++);
		return () => calls;
	}

	/// <summary>Loads a scene of the build list, as the level's own scene.</summary>
	protected static void InLevel(int buildIndex)
	{
		SceneManager.LoadScene(buildIndex);
		Engine.Frame();
	}

	/// <summary>The GameManager and the UIController that GameManager.Start looks up.</summary>
	protected static GameManager Manager()
	{
		Add<UIController>(Obj("UIController"));
		return Add<GameManager>(Obj("GameManager"));
	}

	protected static UIController UI => GameObject.Find("UIController").GetComponent<UIController>();

	/// <summary>The hero: tagged Player, with a trigger zone of radius 1.5 around it.</summary>
	protected static PlayerFight Hero()
	{
		var body = Obj("3rdPersonControllerMan", tag: "Player");
		Add<Animator>(body);
		var reach = Add<CapsuleCollider>(body);
		reach.isTrigger = true;
		reach.radius = 1.5f;
		Add<vTopDownController>(body);
		return Add<PlayerFight>(body);
	}

	protected static playerhealth Health(GameObject body)
	{
		var health = Add<playerhealth>(body);
		health.Health = Obj("HealthBar");
		var slider = Add<Slider>(health.Health);
		slider.maxValue = 100;
		slider.value = 100;
		health.PlayerFight = body;
		health.PlayerUI = Obj("PlayerUI");
		return health;
	}

	/// <summary>An enemy: tagged "En", with a health bar and a bloodSplash child.</summary>
	protected static EnemHealth Enemy(string name, float x = 0, float z = 0)
	{
		var g = Obj(name, tag: "En", x: x, z: z);
		Add<Animator>(g);
		Add<CapsuleCollider>(g);
		Add<ParticleSystem>(Obj("bloodSplash", g));
		var health = Add<EnemHealth>(g);
		health.EnemyHealthIm = Add<Image>(Obj(name + "Bar"));
		health.DeathNotify = g;
		return health;
	}
}
