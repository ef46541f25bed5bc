/*
 * Alternates between two display characters every nine seconds. Each pass of AnimateWait destroys
 * the one shown, spawns the other prefab and then starts itself again. The spawned object is kept
 * in shownCharacter so the next pass can remove it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstantiateChar : MonoBehaviour
{
    GameObject shownCharacter;

    public GameObject[] Character;
    public GameObject Pos1, pos2;
    /// <summary>
    /// Picks which prefab the next pass spawns. The first pass uses Character[0], so the array
    /// needs at least two entries.
    /// </summary>
    bool characterSelect = true;


    // Use this for initialization
    void Start()
    {

        StartCoroutine(AnimateWait());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator AnimateWait()
    {
        if (shownCharacter != null)
        {
            Destroy(shownCharacter);
        }
        if (characterSelect)
        {
            characterSelect = false;
            // Character[0] appears at Pos1 turned 180 degrees about Y, while Character[1] appears
            // at pos2 with no rotation.
            shownCharacter = Instantiate(Character[0], Pos1.transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));
            shownCharacter.SetActive(true);
        }
        else
        {
            characterSelect = true;
            shownCharacter = Instantiate(Character[1], pos2.transform.position, Quaternion.identity);
            shownCharacter.SetActive(true);

        }

        yield return new WaitForSeconds(9f);
        // Each cycle runs as a new coroutine started by the previous one after its wait.
        StartCoroutine(AnimateWait());
    }
}
