/*
 * Handles a punch trigger by the tag it touches. En plays HitToBody, plays its bloodSplash child
 * particle and calls EnemyDamage. Vehicle starts CarDamage's EnemyDamage with 0.05. Human plays
 * Death and calls DeathIncrement.
 */
using UnityEngine;
using CnControls;

public class playerpunch : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider obj)
    {
       
        if (obj.tag == "En")
        {
            obj.gameObject.GetComponent<Animator>().SetTrigger("HitToBody");
            // Uses Find to get the bloodSplash child before checking it for a ParticleSystem.
            if (obj.gameObject.transform.Find("bloodSplash").GetComponent<ParticleSystem>() != null)
                obj.gameObject.transform.Find("bloodSplash").GetComponent<ParticleSystem>().Play();

            obj.gameObject.GetComponent<EnemHealth>().EnemyDamage();
        }

        else if (obj.tag == "Vehicle")
        {
            
            // Started on the car's component, so the coroutine belongs to the car object.
            obj.gameObject.GetComponent<CarDamage>().StartCoroutine(obj.gameObject.GetComponent<CarDamage>().EnemyDamage(0.05f));

        }
        /*Damage on Pedestrian*/

        else if (obj.tag == "Human" )
        {
            obj.gameObject.GetComponent<Animator>().SetTrigger("Death");
            obj.gameObject.GetComponent<NormalHuman>().DeathIncrement();

        }

    }


}
