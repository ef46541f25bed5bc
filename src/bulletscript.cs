using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;
using UnityStandardAssets.Utility;
using UnityEngine.UI;

public class bulletscript : MonoBehaviour
{
    public PlayerFight PF;
    public GameManager Gm;
    GameObject bult;
    public PlayerFight Man;
    public PlayerFight Beast;
    GameObject Enemy;
    // Use this for initialization
    

    void Start()
    {
        // Only one of Man or Beast is looked up, Man first; a hit then takes PF from whichever was
        // found.
        if (GameObject.Find("3rdPersonControllerMan") != null)
            Man = GameObject.Find("3rdPersonControllerMan").GetComponent<PlayerFight>();
        else if (GameObject.Find("3rdPersonController") != null)
            Beast = GameObject.Find("3rdPersonController").GetComponent<PlayerFight>();
        
        Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        
        StartCoroutine(BulletDestroy());
    }

    // Update is called once per frame
    void Update()
    {

    }
    public IEnumerator BulletDestroy()
    {
        yield return new WaitForSeconds(3f);
        // A projectile still active after 3 s is removed and the projectile camera is turned off,
        // unless it has hit an enemy; BloodSplash removes it then.
        if(gameObject.activeSelf && Enemy == null)
        {
            DestroyImmediate(gameObject);
            Gm.BananaCameraOff();

        }


    }

    private void OnTriggerEnter(Collider other)
    {
        
        // On an enemy hit the projectile stops and hides its meshes but lives 0.8 s more, letting
        // the smoke play before the enemy transforms; BloodSplash then removes it.
        if (other.gameObject.tag == "En")
        {
            if (Man != null)
            {
                PF = Man.GetComponent<PlayerFight>();
                
            }
            else if (Beast != null)
            {
                PF = Beast.GetComponent<PlayerFight>();
                
            }
            if (PF.Detection)
            {
            }
            Enemy = other.gameObject;
            if(Enemy.transform.Find("GreenSmoke") != null)
            {
                Enemy.transform.Find("GreenSmoke").GetComponent<ParticleSystem>().Play();
                
            }
            gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            foreach (MeshRenderer item in gameObject.GetComponentsInChildren<MeshRenderer>())
            {
                item.enabled = false;
            }
            StartCoroutine(BloodSplash());





        }
        // Touching the IgnoreWallClipping layer removes the projectile at once and turns its
        // camera off, unless it has already hit an enemy.
        if (Enemy == null && other.gameObject.layer == LayerMask.NameToLayer("IgnoreWallClipping"))
        {
            Gm.BananaCameraOff();
            Destroy(this.gameObject);
        }
    }
    IEnumerator BloodSplash()
    {
        yield return new WaitForSeconds(0.8f);
        Gm.BananaCameraOff();
        Enemy.GetComponent<EnemHealth>().TransformEnemy();
        Enemy = null;

        Destroy(this.gameObject);
    }
}
