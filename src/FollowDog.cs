/*
 * Makes a companion follow a dog Transform. While farther than StoppingDistanceFromEnemy, it
 * steers a NavMeshAgent if there is one, plays the walk animation and faces the dog. Within that
 * distance it idles. When it touches an "Enemy" that still has health, it deals 0.5 damage and
 * turns off its collider for one second between bites. Touching a dead enemy turns off this script
 * and hands control to AICharacterControl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class FollowDog : MonoBehaviour
{

    Animator animator;

    public Transform dog;

    Transform _transform;

    NavMeshAgent nav;

    public float StoppingDistanceFromEnemy = 5f;

    // Use this for initialization
    void Start () {

        if(gameObject.GetComponent<NavMeshAgent>()!=null)
        {
            nav = gameObject.GetComponent<NavMeshAgent>();
        }

        animator = GetComponent<Animator>();

        _transform = GetComponent<Transform>();

    }
	
	// Update is called once per frame
	void Update () {

        // With the default of 5, the companion walks while more than five units from the dog and
        // stands still inside that range.
        if (Vector3.Distance(_transform.position, dog.position) > StoppingDistanceFromEnemy)
        {

            if (gameObject.GetComponent<NavMeshAgent>() != null)
            {
                nav.SetDestination(dog.transform.position);

            }
            animator.SetBool("EnemyMove", true);


            _transform.LookAt(dog.position);

        }
        else
        {
            animator.SetBool("EnemyMove", false);
        }
    }



    private void OnCollisionEnter(Collision obj)
    {

        if (obj.gameObject.tag=="Enemy")
        {
            Debug.Log("Khaya");

                // hp can go below zero, so two bites on a full-health enemy (1 → 0.5 → 0) kill it,
                // and the next contact takes the else branch.
                if (obj.gameObject.GetComponent<EnemHealth>().hp>0)
                {
                    obj.gameObject.GetComponent<EnemHealth>().EnemyDamage(0.5f);
                    // Turning off the collider stops contacts from landing several bites in a row.
                    // BiteWait turns it back on after one second.
                    gameObject.GetComponent<CapsuleCollider>().enabled = false;
                StartCoroutine(BiteWait());
                }
                else
                {
                    // Turning off this component stops the follow logic in Update, so
                    // AICharacterControl is left driving the character.
                    gameObject.GetComponent<FollowDog>().enabled = false;
                if (nav != null)
                    nav.stoppingDistance = 2f;
                animator.SetBool("Attack_d", false);
                    animator.SetBool("EnemyMove", true);
                    gameObject.GetComponent<AICharacterControl>().enabled = true;

                }

        }
    }


    IEnumerator BiteWait()
    {
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<CapsuleCollider>().enabled = true;
    }
}
