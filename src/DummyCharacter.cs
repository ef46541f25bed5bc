using UnityEngine;

public class DummyCharacter : MonoBehaviour
{
    public GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Reaching a Warehouse-tagged trigger counts a mission once, then this character deactivates.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Warehouse")
        {
            Debug.Log("Finish");
            gm.MissionIncrement();
            gameObject.SetActive(false);
        }
    }
}
