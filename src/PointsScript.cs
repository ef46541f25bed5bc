/*
 * Pickup or checkpoint trigger. When a Player- or MainChar-tagged object enters, it remembers that
 * object and fires Point_Invoke. If DestroyItem is set, it also hides its minimap item and
 * deactivates itself.
 */
using UnityEngine;
using UnityEngine.Events;

public class PointsScript : MonoBehaviour {

	#region variables
	[SerializeField]
	public TriggerEvent Point_Invoke;
	private GameObject CurrentObj;
	public bool DestroyItem = true;
	#endregion
	[System.Serializable]
	public class TriggerEvent : UnityEvent{

	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider obj){
		if(obj.tag=="Player" || obj.tag =="MainChar"){
			CurrentObj = obj.gameObject;
			Point_Invoke.Invoke();
			if(DestroyItem)
			{
				gameObject.GetComponent<bl_MiniMapItem>().HideItem();
				gameObject.SetActive(false);
			}
		}
	}
	public void AnimationPlay(string item) {
		// Faces the last entering object on the horizontal plane, keeping its own height.
		// CurrentObj is null until the first entry.
		Vector3 target = new Vector3 (CurrentObj.transform.position.x, this.gameObject.transform.position.y, CurrentObj.transform.position.z);
		transform.LookAt (target);
		gameObject.GetComponent<Animator>().SetTrigger(item);
	}
}
