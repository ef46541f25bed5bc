/*
 * Deals damage on trigger contact through the target's playerhealth.Damage coroutine. Objects
 * tagged Player take 1 point and objects tagged MainChar take 5.
 */
using UnityEngine;

public class enemypunch : MonoBehaviour
{
    AudioSource audiosource;
    // Use this for initialization
    void Start()
    {
        audiosource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider obj)
    {

        if (obj.tag == "Player")
        {

            // Started on the target's own component, so its death wait runs there.
            obj.gameObject.GetComponent<playerhealth>().StartCoroutine(obj.gameObject.GetComponent<playerhealth>().Damage(1));
        }
        /*on collision damage*/
        if (obj.tag == "MainChar")
        {
            obj.gameObject.GetComponent<playerhealth>().StartCoroutine(obj.gameObject.GetComponent<playerhealth>().Damage(5));
        }


    }
}
