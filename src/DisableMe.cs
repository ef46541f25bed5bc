/*
 * Makes the attached UI Image blink while the object is enabled, hidden for one second and shown
 * for a twentieth of a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisableMe : MonoBehaviour {

    public bool destroy;
    public float time = 0.5f;

    // Use this for initialization
    void Start () {
    
	}
	
    void OnEnable()
    {
        StartCoroutine(Disable());
    }
	// Update is called once per frame
	void Update () {
    }

    IEnumerator Disable()
    {

        // The first wait uses the inspector value; later waits use whatever the previous pass
        // stored in time.
        yield return new WaitForSeconds(time);
     
        if(gameObject.GetComponent<Image>().enabled == true)
        {
            time = 1;
            gameObject.GetComponent<Image>().enabled = false;
        }
        else
        if(gameObject.GetComponent<Image>().enabled != true)
        {
            gameObject.GetComponent<Image>().enabled = true;
            time = 0.05f;
        }

       
        // Each pass starts the next, so blinking continues until the object is deactivated.
        StartCoroutine(Disable());
    }


}
