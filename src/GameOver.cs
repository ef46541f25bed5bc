/*
 * Reports a game-over to the GameManager when a Thief-tagged collider enters this trigger.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public GameManager gm;
    
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter(Collider obj)
    {
        if(obj.tag == "Thief")
        {
            gm.GameOverIncrement();
            // Untagging the thief stops it from counting again at any such trigger.
            obj.tag = "Untagged";
            gameObject.tag = "Untagged";
        }
    }
}
