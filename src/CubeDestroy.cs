/*
 * Removes its own game object three seconds after Start, using a delayed coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeDestroy : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine( DestroyWait());
    }

    IEnumerator DestroyWait()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
