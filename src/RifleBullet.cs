/*
 * Short-lived rifle projectile. It removes itself after one second, or after hitting an En-tagged
 * object, or on touching the IgnoreWallClipping layer. A hit applies 0.5 damage and plays the
 * target's bloodSplash child particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RifleBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
	StartCoroutine("BulletDestroy");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public IEnumerator BulletDestroy () {
		yield return new WaitForSeconds(1);
		if(gameObject.activeSelf){
			DestroyImmediate(gameObject);
		}
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "En") {
			other.gameObject.GetComponent<EnemHealth>().EnemyDamage(0.5f);
			// The target needs a child named bloodSplash, or Find returns null and this throws.
			other.gameObject.transform.Find("bloodSplash").GetComponent<ParticleSystem>().Play();
			Destroy(gameObject);
		}
		if(other.gameObject.layer==LayerMask.NameToLayer("IgnoreWallClipping")){
			Destroy(gameObject);
		}
		
	}
}
