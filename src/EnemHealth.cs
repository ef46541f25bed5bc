/*
 * Tracks one enemy's health as a value from 0 to 1, shown as the fill of a UI Image, and runs its
 * death. Both EnemyDamage overloads take away health. Once the fill reads empty, they count the
 * kill with the GameManager once, fire the kill events, play the death animation, turn off its
 * attack colliders and take it out of the player's fight. A car hit or a "Death" trigger zone
 * plays an animation and, two seconds later, deals 100 damage through the same path. Fire shoots a
 * short-lived bullet and hurts the police target. TransformEnemy either swaps this enemy for a
 * human model or makes it chase.
 */
using Invector.CharacterController;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EnemHealth : MonoBehaviour
{


    /// <summary>
    /// ThisKilled fires on this enemy's first death. AllKilled fires when the manager's defeated
    /// count has reached LevelEnemies. NoOfKilled fires when that same level-wide count has reached
    /// NoKill.
    /// </summary>
    [SerializeField]
    public TriggerEvent ThisKilled;

    public TriggerEvent AllKilled;

    public TriggerEvent NoOfKilled;

    public TriggerEvent HalfLife;

    public int NoKill;

    /// <summary>
    /// Health starts full at 1, the same scale as Image.fillAmount.
    /// </summary>
    public float hp = 1f;

    /// <summary>
    /// At the default 0.2, five fixed hits take a full enemy to empty.
    /// </summary>
    public float damagevalue = 0.2f;

    public GameObject PlayerFighting;

    public GameObject[] PunchingWays;

    public Image EnemyHealthIm;

    private bool canshow = true;

    private Animator anim;

    /// <summary>
    /// Lets the kill count and kill events run only once, while the rest of the death steps run
    /// again on any later hit.
    /// </summary>
    private bool InvokeBool = true;

    /// <summary>
    /// Makes HalfLife fire only once, on the first hit that drops the fill under 0.7.
    /// </summary>
    private bool HalfLifeReady = true;

    public GameObject DeathNotify;

    public GameManager Gm;

    public GameObject NormalChar;

    public GameObject GreenSmoke;

    public GameObject BulletAudio;

    private GameObject firedBullet;

    public bool TransformEnemyIntoHuman = true;

    // Use this for initialization
    void Start ()
    {

        anim = GetComponent<Animator>();
        EnemyHealthIm.GetComponent<Image>().fillAmount = hp;
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    /// <summary>
    /// Fixed-damage hit. With the defaults, hp goes 1 → 0.8 → 0.6, so HalfLife fires on the second
    /// hit and death comes on the fifth.
    /// </summary>
    public void EnemyDamage()
    {
        hp -= damagevalue;
        EnemyHealthIm.GetComponent<Image>().fillAmount = hp;
        // Checks the clamped fill rather than hp, so a negative hp still counts as empty.
        if (EnemyHealthIm.GetComponent<Image>().fillAmount < 0.7 && HalfLifeReady)
        {
            HalfLifeReady = false;
            HalfLife.Invoke();
        }
        // fillAmount is clamped to 0..1, so an hp pushed below zero still reads as 0 here. For
        // example, hp 0.2 hit by 0.5 gives -0.3, which shows as 0. Float subtraction can leave a
        // tiny remainder (five 0.2 hits from 1 leave about 1e-8), so under 0.001 counts as empty.
        if (EnemyHealthIm.GetComponent<Image>().fillAmount < 0.001f)
        {
            EnemyHealthIm.GetComponent<Image>().enabled = false;
            DeathNotify.GetComponent<CapsuleCollider>().enabled = false;
            if(InvokeBool)
            {
                InvokeBool = false;
                // Finds the GameManager by name on each kill, which replaces whatever was assigned
                // to Gm in the Inspector.
                Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
                Gm.EnemyIncrement();
                ThisKilled.Invoke();
                EnemyHealthIm.GetComponent<Image>().enabled = false;
                // EnemyIncrement has already run, so these counts include this kill.
                if (Gm.EnemyDefeated >= Gm.LevelEnemies)
                {
                    AllKilled.Invoke();
                }
                if (NoKill <= Gm.EnemyDefeated )
                {
                    NoOfKilled.Invoke();
                }

            }
            // From here on, the death steps run on every hit that finds the fill empty, not only
            // on the first.
            gameObject.GetComponent<Animator>().SetBool("Death", true);
            if(gameObject.transform.Find("bloodSplash")!=null)
            {
                Destroy(gameObject.transform.Find("bloodSplash").GetComponent<ParticleSystem>());
            }
            foreach (GameObject punch in PunchingWays)
            {
                punch.GetComponent<BoxCollider>().enabled = false;
            }
            // Uses whatever PlayerFighting was last set to by OnTriggerEnter. It drops this enemy
            // from that player's Enemies list, clears its target and turns on its slow-motion
            // flag.
            PlayerFighting.GetComponent<PlayerFight>().Enemies.Remove(this.gameObject);
            PlayerFighting.GetComponent<PlayerFight>().slowmoa_active = true;
            PlayerFighting.GetComponent<PlayerFight>().CurrentTarget = null;


            // DeathNotify is checked for EnemyFight first, so if it also has PoliceShooting, only
            // the EnemyFight gets NotDead cleared.
            if (DeathNotify.GetComponent<EnemyFight>() != null)

                DeathNotify.GetComponent<EnemyFight>().NotDead = false;

            else if (DeathNotify.GetComponent<PoliceShooting>() != null)

                DeathNotify.GetComponent<PoliceShooting>().NotDead = false;



        }
    }

    /// <summary>
    /// Variable-damage hit with the same death path but no HalfLife check. With amount 100, any hp
    /// up to 1 ends below zero and reads as empty.
    /// </summary>
    public void EnemyDamage(float amount)
    {
        hp -= amount;
        EnemyHealthIm.GetComponent<Image>().fillAmount = hp;
        if (EnemyHealthIm.GetComponent<Image>().fillAmount < 0.001f)
        {
            EnemyHealthIm.GetComponent<Image>().enabled = false;
            DeathNotify.GetComponent<CapsuleCollider>().enabled = false;
            if (InvokeBool)
            {
                InvokeBool = false;
                Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
                Gm.EnemyIncrement();
                ThisKilled.Invoke();
                EnemyHealthIm.GetComponent<Image>().enabled = false;
                if (Gm.EnemyDefeated >= Gm.LevelEnemies)
                {
                    AllKilled.Invoke();
                }
                if (NoKill <= Gm.EnemyDefeated)
                {
                    NoOfKilled.Invoke();
                }
            }
            gameObject.GetComponent<Animator>().SetBool("Death", true);
            if (gameObject.transform.Find("bloodSplash") != null)
            {
                Destroy(gameObject.transform.Find("bloodSplash").GetComponent<ParticleSystem>());
            }

            foreach (GameObject punch in PunchingWays)
            {
                punch.GetComponent<BoxCollider>().enabled = false;
            }
            PlayerFighting.GetComponent<PlayerFight>().Enemies.Remove(this.gameObject);
            PlayerFighting.GetComponent<PlayerFight>().slowmoa_active = true;
            PlayerFighting.GetComponent<PlayerFight>().CurrentTarget = null;
            if (DeathNotify.GetComponent<EnemyFight>() != null)

                DeathNotify.GetComponent<EnemyFight>().NotDead = false;

            else if (DeathNotify.GetComponent<PoliceShooting>() != null)

                DeathNotify.GetComponent<PoliceShooting>().NotDead = false;
        }
    }

    private void OnCollisionEnter(Collision obj)
    {
        // Retags the car as "Untagged", so later contact with the same car fails this check and
        // starts no second DeathWait.
        if(obj.gameObject.tag=="Car")
        {
            Debug.Log(obj.gameObject.name + " tag: " + obj.gameObject.tag);
            obj.gameObject.tag = "Untagged";
            gameObject.GetComponent<Animator>().SetTrigger("HitByCar");
            StartCoroutine(DeathWait());
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The last object tagged "Player" or "MainChar" to enter this trigger becomes the fighter
        // updated on death.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "MainChar")
            PlayerFighting = other.gameObject;

        if (other.gameObject.tag == "Death")
        {
            gameObject.GetComponent<Animator>().SetTrigger("Unconcious");
            StartCoroutine(DeathWait());
        }
    }

    /// <summary>
    /// Gives the HitByCar or Unconcious animation two seconds before the killing blow.
    /// </summary>
    IEnumerator DeathWait()
    {
        yield return new WaitForSeconds(2f);
        EnemyDamage(100f);
    }

    /// <summary>
    /// Spawns a copy of the police bullet at the gun and pushes it along this object's forward
    /// direction. It also hurts the target right away, whether or not the bullet hits: 10 to
    /// "MainChar", 3 to anything else.
    /// </summary>
    public void Fire()
    {
        PoliceShooting police = gameObject.GetComponentInChildren<PoliceShooting>();
        firedBullet = Instantiate(police.bullet,police.Gun.transform.position,Quaternion.identity);
        firedBullet.SetActive(true);
        firedBullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1200f, ForceMode.Force);
        BulletAudio.GetComponent<AudioSource>().Play();
        if(police.Target!=null)
        {
            if (police.Target.tag == "MainChar")
                police.Target.GetComponent<playerhealth>().StartCoroutine(police.Target.GetComponent<playerhealth>().Damage(10));
            else
                police.Target.GetComponent<playerhealth>().StartCoroutine(police.Target.GetComponent<playerhealth>().Damage(3));
        }
        police.PoliceShoot = true;
        StartCoroutine(BulletDestroyWait());
    }
    /// <summary>
    /// Removes the bullet 0.1 seconds after it is fired, so it is mostly a visual effect.
    /// </summary>
    IEnumerator BulletDestroyWait()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(firedBullet);
    }

    public void TransformEnemy()
    {
        StartCoroutine(TransformationEnemy());

    }

    /// <summary>
    /// After one second, if TransformEnemyIntoHuman is set, it turns on NormalChar and places this
    /// enemy and the smoke under it. Both are first moved to the root so NormalChar can't be left
    /// as a child of either. This path counts a defeat through EnemyIncrement but fires none of the
    /// kill events. Otherwise the linked EnemyFight starts chasing.
    /// </summary>
    IEnumerator TransformationEnemy()
    {
        yield return new WaitForSeconds(1f);
        if (TransformEnemyIntoHuman)
        {
            NormalChar.SetActive(true);

            NormalChar.transform.parent = null;
            GreenSmoke.transform.parent = null;
            gameObject.transform.parent = NormalChar.transform;
            GreenSmoke.transform.parent = NormalChar.transform;

            gameObject.GetComponent<bl_MiniMapItem>().HideItem();

            Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            Gm.EnemyIncrement();
            gameObject.SetActive(false);
        }
        else
        {
            DeathNotify.GetComponent<EnemyFight>().CaughtPlayer();
        }

    }


    /// <summary>
    /// Serializable UnityEvent subclass, so listeners can be wired in the Inspector.
    /// </summary>
    [System.Serializable]
    public class TriggerEvent : UnityEvent
    {


    }
}
