/*
 * Swaps the player between Man and Beast forms. BeastMode plays the transformation, hides the
 * player UI, minimap and first touch stick, and shows the particles and front camera. After 2 s,
 * BeastWait swaps which form is active and which is parent, and 0.5 s later BeastEnd restores the
 * UI. CharacterMode records the current form, so successive calls alternate direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Transformation : MonoBehaviour {
	public GameObject FrontCamera,particles,Beast,Man,ThirdPersonCamera;
	private bool CharacterMode =true;
	public GameObject[] PlayBtn;
	public GameObject PlayerUI,Minimap,TC;
	public Button PickObjects;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PlayAnimation () {
	}
	public void BeastMode() {
		// Only the form currently active in the hierarchy receives the trigger.
		if(Man.activeInHierarchy){
		Man.GetComponent<Animator>().SetTrigger("Transformation");
		}
		if(Beast.activeInHierarchy){
		Beast.GetComponent<Animator>().SetTrigger("Transformation");
		}
		
		Minimap.GetComponent<Canvas>().enabled = false;
		// Requires TouchController to have at least one stick.
		TC.GetComponent<TouchController>().sticks[0].disableGui = true;
		PlayerUI.SetActive(false);

		particles.SetActive(true);
		particles.GetComponent<ParticleSystem>().Play();
		FrontCamera.SetActive(true);
		StartCoroutine("BeastWait");
	}
	IEnumerator BeastWait () {
		yield return new WaitForSeconds(2);
		if(CharacterMode){
			CharacterMode = false;
			Beast.SetActive(true);
			Man.SetActive(false);
			ThirdPersonCamera.GetComponent<v3rdPersonCamera>().target = Beast.transform;

			// The newly active form becomes the root, and the other form, camera and particles are
			// parented under it. The hidden form snaps to its origin, so the next swap starts from
			// the current position.
			Beast.transform.parent = null;
			Man.transform.parent = Beast.transform;
			FrontCamera.transform.parent = Beast.transform;
			particles.transform.parent = Beast.transform;

			Man.transform.localPosition = Vector3.zero;
			Man.transform.localRotation = Quaternion.identity;
			// PlayBtn buttons are interactable only in Beast form.
			foreach(var item in PlayBtn){
				item.GetComponent<Button>().interactable = true;
			}
		}
		else{
			CharacterMode = true;
			Beast.SetActive(false);
			Man.SetActive(true);
			ThirdPersonCamera.GetComponent<v3rdPersonCamera>().target = Man.transform;
			Man.transform.parent = null;
			Beast.transform.parent = Man.transform;
			FrontCamera.transform.parent = Man.transform;
			particles.transform.parent = Man.transform;
			Beast.transform.localPosition = Vector3.zero;
			Beast.transform.localRotation = Quaternion.identity;
			foreach(var item in PlayBtn){
				item.GetComponent<Button>().interactable = false;
			}
			
		}
		// Hidden after every swap; BeastEnd does not restore it.
		PickObjects.gameObject.SetActive(false);
		StartCoroutine("BeastEnd");
	}
	IEnumerator BeastEnd () {
		yield return new WaitForSeconds(0.5f);
		PlayerUI.SetActive(true);
		Minimap.GetComponent<Canvas>().enabled = true;
		TC.GetComponent<TouchController>().sticks[0].disableGui = false;
		FrontCamera.SetActive(false);
		particles.SetActive(false);
	}
}
