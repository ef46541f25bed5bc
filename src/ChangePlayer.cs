/*
 * Waits three seconds after Start, swaps the active model from Beast to Hero, then waits two more
 * seconds and reports one finished mission to the GameManager found by name in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangePlayer : MonoBehaviour
{
    public GameManager gm;
    public GameObject Hero;
    public GameObject Beast;

	// Use this for initialization
	void Start ()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        StartCoroutine(FinishWait());
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    IEnumerator FinishWait()
    {
        yield return new WaitForSeconds(3f);
        Hero.SetActive(true);
        Beast.SetActive(false);
        StartCoroutine(GameComplete());
    }

    IEnumerator GameComplete()
    {
        yield return new WaitForSeconds(2f);
        gm.MissionIncrement();
    }
}
