using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests : SceneTest
{
    GameManager gm;
    PlayerFight hero;
    GameObject hand;
    EnemHealth enemy;

    public FightTests()
    {
        gm = Manager();
        var body = Obj("3rdPersonControllerMan", tag: "Player");
        Add<Animator>(body);
        Add<CapsuleCollider>(body).isTrigger = true;
        hero = Add<PlayerFight>(body);
        hand = Obj("Hand", body);
        hand.transform.localPosition = new Vector3(0, 0, 1);
        var handBox = Add<BoxCollider>(hand);
        handBox.isTrigger = true;
        handBox.enabled = false;
        Add<playerpunch>(hand);
        hero.Hands = new[] { hand };
        enemy = Enemy("Enemy", new Vector3(0, 0, 1.5f));
    }

    /// <summary>An enemy as the level holds it: tagged "En", with its health bar and blood.</summary>
    EnemHealth Enemy(string name, Vector3 position)
    {
        var g = Obj(name, tag: "En");
        g.transform.position = position;
        Add<Animator>(g);
        Add<CapsuleCollider>(g);
        Add<ParticleSystem>(Obj("bloodSplash", g));
        var health = Add<EnemHealth>(g);
        health.EnemyHealthIm = Add<Image>(Obj(name + "Bar"));
        health.DeathNotify = g;
        return health;
    }

    [Fact]
    public void PunchHitsOnlyWhileTheHandIsOn()
    {
        Engine.Run(0.5f);
        Assert.Equal(1f, enemy.hp, 3);

        hero.Punching();
        Engine.Frame();
        Assert.Equal(0.8f, enemy.hp, 3);
        Assert.True(enemy.transform.Find("bloodSplash").GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(1.5f);
        Assert.False(hand.GetComponent<BoxCollider>().enabled);
        Assert.Equal(0.8f, enemy.hp, 3);
    }
}
