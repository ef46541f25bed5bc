/*
 * Drives a chasing officer. Entry of a player into this trigger sets Target and starts the chase.
 * Each frame the separate Alis object faces the target horizontally and navigates toward it until
 * within the agent's stopping distance. NotDead false halts the chase, and the target's death
 * stops the agent once.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;


public class PoliceShooting : MonoBehaviour {
	#region variables
	[SerializeField]
	public TriggerEvent Caught_Trigger;
	public GameObject bullet,Gun;
	private NavMeshAgent nav;
	private Animator anim;
	private float distance;
	public bool caught;
	/// <summary>
	/// Alis carries the NavMeshAgent and Animator, but distance is measured from this object's
	/// transform.
	/// </summary>
	public GameObject Target,Alis;
	public GameObject BulletAudio;
	public bool NotDead = true;
	private float maxvalue = 1;
	private bool StopPending =true;
	public bool PoliceShoot = true;
	#endregion
	[System.Serializable]
	public class TriggerEvent : UnityEvent{

	}
	// Use this for initialization
	void Start () {
		nav = Alis.GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
		if(caught && NotDead){
			Alis.GetComponent<Animator>().SetBool("EnemyMove", true);
			distance = Vector3.Distance (transform.position, Target.transform.position);

			Vector3 target = new Vector3(Target.transform.position.x, Alis.transform.position.y, Target.transform.position.z) ;
			Alis.transform.LookAt(target);

			// For example, with stoppingDistance 2 and distance 1.5, the walk animation stops and
			// no new destination is set.
			if(distance <= nav.stoppingDistance){
				Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
				if(PoliceShoot){
					PoliceShoot =false;
				}
			}else{
				Alis.GetComponent<Animator>().SetBool("EnemyMove", true);
				nav.SetDestination(Target.transform.position);
				
			}
		}
		else if(!NotDead){
			caught = false;
			nav.Stop();
		}
		// StopPending makes the player-death stop run only once.
		if(Target.GetComponent<playerhealth>().PlayerDied && StopPending){
			StopPending = false;
			caught = false;


			NavStop();
		}
	}

	void OnTriggerEnter(Collider obj){
		if(obj.tag=="Player" || obj.tag =="MainChar"){
		Caught_Trigger.Invoke();
		Target = obj.gameObject;
		caught = true;
		Alis.GetComponent<Animator>().SetTrigger("Fight");
		}
		// A "Bomb" entry empties the parent's health and starts EnemyDamage with 0, which kills it.
		if(obj.tag == "Bomb"){
		gameObject.GetComponentInParent<EnemHealth>().hp = 0;
		gameObject.GetComponentInParent<EnemHealth>().StartCoroutine("EnemyDamage",0);
		
		}
	}
	public void NavStop() {
		nav.Stop();
	}
	public void CaughtPlayer() {
		// Only sets the flag, so the chase resumes on the next Update if Target is set and NotDead
		// is true.
		caught = true;
	}
	public void CaughtFalse() {
		// Unlike CaughtPlayer, this also stops the animation and the agent.
		caught = false;
		Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
		nav.Stop();
	}
}
