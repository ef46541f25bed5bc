using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using UnityEngine.SceneManagement;
using Cinemachine;
using Invector.CharacterController;
using Invector;
using EControl;
using Invector.UI;

public class playerhealth : MonoBehaviour
{
    // Use this for initialization
    public GameManager gm;
    public GameObject PlayerFight, Health;

    public bool PlayerDied;
    public vHUDController hud;
    public GameObject Character;
    public GameObject PlayerUI;

    /// <summary>
    /// Starts at 100 but takes the linked Character's hp in Start when that is lower, so two linked
    /// bodies share damage taken.
    /// </summary>
    public int hp = 100;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        hud = vHUDController.instance;
        /* If the other player's health is lower than the current player's, then we take over that health*/
        if (Character != null)
            if (Character.GetComponent<playerhealth>().hp < hp)
                hp = Character.GetComponent<playerhealth>().hp;
    }

    // Update is called once per frame
    void Update()
    {
    }

    //on collision damage
    public IEnumerator Damage(int amount)
    {
        // hp is not clamped and may go below zero; the slider clamps to its own range, so death is
        // read from the slider value. PlayerDied lets it run only once.
        hp = hp - amount;
        Health.GetComponent<Slider>().value = hp;
        if (hud != null)
        {
            hud.damageImage.enabled = true;
            hud.damaged = true;

        }
        if (Health.GetComponent<Slider>().value <= 0 && !PlayerDied)
        {
            gameObject.GetComponent<Animator>().SetTrigger("DeathPl");
            foreach (GameObject item in PlayerFight.GetComponent<PlayerFight>().Enemies)
            {
                item.GetComponent<Animator>().SetBool("Idle", true);

            }






            PlayerUI.SetActive(false);
            PlayerDied = true;

            // Enemies go idle and the UI hides at once; the game manager is told one second later,
            // after the death animation starts.
            yield return new WaitForSeconds(1f);
            gm.PlayerDied();

        }
    }
}
