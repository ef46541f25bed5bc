/*
 * Destroys its own game object eight seconds after Start, through a delayed coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyItem : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DestroyWait());
    }

    IEnumerator DestroyWait()
    {
        yield return new WaitForSeconds(8f);
        Destroy(gameObject);
    }

}
