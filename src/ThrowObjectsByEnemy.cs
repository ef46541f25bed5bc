/*
 * Releases a held container. It enables the container's collider, detaches it from its parent,
 * turns on gravity, and adds velocity changes of 2 up and 7 forward along this object's axes,
 * regardless of mass.
 */
using UnityEngine;

public class ThrowObjectsByEnemy : MonoBehaviour {
	public GameObject Container;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ThrowContainer(){
		Container.GetComponent<BoxCollider>().enabled = true;
		Container.transform.parent = null;
		Container.GetComponent<Rigidbody>().useGravity = true;
		Container.GetComponent<Rigidbody>().AddForce(transform.up * 2f, ForceMode.VelocityChange);
		Container.GetComponent<Rigidbody>().AddForce(transform.forward * 7f, ForceMode.VelocityChange);
	}
}
