/*
 * Moves an enemy toward Target once CaughtPlayer sets caught. Each frame it turns toward the
 * target on the horizontal plane. Until it is inside the NavMeshAgent's stopping distance, it
 * keeps steering the agent and nudging the parent Rigidbody. On arrival it stops the walk
 * animation and fires Caught_Trigger once. CaughtFalse and NavStop stop the chase, and
 * ChangeTarget swaps who is chased.
 */
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine;

public class EnemyFight : MonoBehaviour
{

    [SerializeField]
    public TriggerEvent Caught_Trigger;


    NavMeshAgent nav;

    float distance;

    public bool caught;

    Animator anim;

    public bool NotDead = true;

    public GameObject Target;
    /// <summary>
    /// Once set on arrival, Update does nothing more until this instance is replaced, because
    /// nothing clears it.
    /// </summary>
    bool Finished;
    Rigidbody rb;

    float maxvalue = 1f;


    // Use this for initialization
    void Start ()
    {
        nav = GetComponent<NavMeshAgent>();
        rb = gameObject.GetComponentInParent<Rigidbody>();
        
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (caught)
        {
            if (!Finished)
            {
                distance = Vector3.Distance(transform.position, Target.transform.position);

                // Uses the enemy's own height so LookAt only turns it left or right and never
                // tilts it.
                Vector3 lookAtPos = new Vector3(Target.transform.position.x, transform.position.y, Target.transform.position.z);
                transform.LookAt(lookAtPos);
           
                if (distance <= nav.stoppingDistance)
                {
                    GetComponent<Animator>().SetBool("EnemyMove", false);
                         if (!Finished)
                    {
                        Finished = true;
                        Caught_Trigger.Invoke();
                    }
                }
                else

                {

                    GetComponent<Animator>().SetBool("EnemyMove", true);

                    nav.SetDestination(Target.transform.position);

                    // Besides the agent's path, moves the parent Rigidbody along the facing
                    // direction at one unit per second.
                    rb.MovePosition(transform.position + transform.forward * Time.deltaTime);

                }
            }
        }


    }

    public void NavStop()
    {
        nav.Stop();
    }

    public void CaughtPlayer()
    {
        caught = true;
           
    }

    public void CaughtFalse()
    {
        caught = false;
        GetComponent<Animator>().SetBool("EnemyMove", false);
        nav.Stop();
    }


    /// <summary>
    /// Also turns off this object's capsule collider, which ChangeTargetBack does not turn back on.
    /// </summary>
    public void ChangeTarget(GameObject item)
    {
        Target = item;

        GetComponent<Animator>().SetBool("EnemyMove", false);
 
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
        

    }

    public void ChangeTargetBack(GameObject item)
    {
        Target = item;
    }


    [System.Serializable]
    public class TriggerEvent : UnityEvent
    {


    }

}
