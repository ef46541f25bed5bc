/*
 * Runs the player's combat and mission actions. Public methods, called by UI buttons or animation
 * events, set Animator triggers and switch on hit colliders: the hands, the hammer, and the box on
 * the object named "Death". Coroutines started by string name switch those colliders off after
 * fixed delays. Trigger enter and exit keep the Enemies and Humans lists of nearby tagged objects,
 * which LaughJoker's delayed knockout reads, and fire the mission UnityEvents on tagged points. Gm
 * is looked up in Start, so methods that use it must run after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using Invector;

public class PlayerFight : MonoBehaviour {

	[SerializeField]
	public TriggerEvent Mission_One,Mission_Two,Mission_Three,specialMove_Trigger,FlashBack,Crouch_Trigger;
	/// <summary>
	/// Objects currently inside this trigger, added on enter without duplicates and removed on
	/// exit.
	/// </summary>
	public List<GameObject> Enemies, Humans;
	private bool fireShooting = true;
	private bool BulletfireShooting = true;
	private bool FriendTalkEnable = true;

	public ParticleSystem Air;
	public GameObject bullet,bulletRifle,DummyCharacter;
	/// <summary>
	/// Holds only the latest bullet, because each BulletFire overwrites it.
	/// </summary>
	private GameObject thrownBullet;
	public GameObject Gun;
	public GameObject[] Hands;
	public GameManager Gm;
	public bool slowmoa_active = true;
	public float max = 15f;
	public BoxCollider SpecialBox;
	public EasyTween Loading;
	public GameObject LaughAudio;
	public GameObject CurrentCarDestroy;
	public GameObject NewPos,HammerObject,CurrentTarget;
	public Button SwitchBtn,SpecialMoveBtn,Punch,CakeThrowBtn;
	public GameObject Warehouse,Cam;
    public bool Detection = true;
    /// <summary>
    /// Weapon true means the punch and cake buttons are shown; HammerActive true means the next
    /// HammerUse shows the hammer.
    /// </summary>
    private bool Weapon = true,HammerActive=true;
	[System.Serializable]
	public class TriggerEvent : UnityEvent{

	}
	
	// Use this for initialization
	void Start () {
		// If no object named GameManager exists, Find returns null and the GetComponent call
		// throws.
		Gm =GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	public void Crouch () {
        Crouch_Trigger.Invoke();
		// MissionThree waits 2 s before invoking Mission_Three.
		StartCoroutine ("MissionThree");
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.P)){
			Punching ();
		}
	}
	public void AnimationPlay(bool truth,string item){
		GetComponent<Animator>().SetBool(item,truth);
	}
	public void Punching(){
	
		GetComponent<Animator>().SetTrigger("Punch");
		// Opens a 1 s hit window. Repeated presses each start their own HandFalse, so the earliest
		// pending one closes the window: presses at 0 s and 0.5 s both end at 1 s.
		foreach(var item in Hands){
			item.GetComponent<BoxCollider>().enabled = true;
		}
		StartCoroutine ("HandFalse");
	}
	IEnumerator HandFalse(){
		yield return new WaitForSeconds (1f);
		foreach(var item in Hands){
			item.GetComponent<BoxCollider>().enabled = false;
		}
	}
	public void SpecialAttack(){
		
		GetComponent<Animator>().SetTrigger("Special");
		// Only the duration is set here; the shake component itself is enabled later, in
		// SpecialAttackWait.
		Gm.ThirdPersonCam.GetComponent<CameraShake>().shakeDuration =1f;
		SpecialMoveBtn.interactable=false;


    }
	public void SpecialAttackWait () {
		Air.Play ();
		// Re-fetched on every call and stored in SpecialBox, which SpecialAttackEnd disables 1 s
		// later.
		SpecialBox = GameObject.Find("Death").GetComponent<BoxCollider>();
		SpecialBox.enabled = true;
		// Restores the button that SpecialAttack disabled.
		SpecialMoveBtn.interactable=true;
		specialMove_Trigger.Invoke();
		Gm.ThirdPersonCam.GetComponent<CameraShake>().enabled =true;
		StartCoroutine ("SpecialAttackEnd");
	}
	IEnumerator SpecialAttackEnd(){
		yield return new WaitForSeconds (1f);
		SpecialBox.enabled = false;
	}
	public void HammerHit () {
		GetComponent<Animator>().SetTrigger("KickT");
		// The hammer's hit window lasts 3 s, three times the hand window.
		HammerObject.GetComponent<BoxCollider>().enabled =true;
		StartCoroutine ("HammerFalse");
	}
	IEnumerator HammerFalse(){
		yield return new WaitForSeconds (3f);
		HammerObject.GetComponent<BoxCollider>().enabled =false;
	}
	
	public void LaughJoker(){
		GetComponent<Animator>().SetTrigger("Goofy");
		LaughAudio.GetComponent<AudioSource>().Play();
		// Transform.Find looks for a child named "Smoke" under this object.
		gameObject.transform.Find("Smoke").GetComponent<ParticleSystem>().Play ();
		StartCoroutine ("UnconsciousWait");
	}
	IEnumerator UnconsciousWait() {
		yield return new WaitForSeconds (2f);
		// Iterates a snapshot of Enemies, so the loop is unaffected if the list changes while it
		// runs. Each enemy is stopped and takes 1 damage, while Humans only get the animation
		// trigger.
		foreach(var item in Enemies.ToArray()){
			item.GetComponent<Animator>().SetTrigger("unconscious");
			item.GetComponentInChildren<EnemyFight>().NavStop();
			item.gameObject.GetComponent<EnemHealth>().EnemyDamage(1);
		}
		foreach(var item2 in Humans){
			item2.GetComponent<Animator>().SetTrigger("unconscious");
		}
	}
	public void BulletShooting(){
		GetComponent<Animator>().SetTrigger("Bullet");

	}
	/// <summary>
	/// The "Bullet" animation's event: throws bullet from Gun along the hero's forward axis, and
	/// the projectile camera follows it.
	/// </summary>
	public void BulletFire(){
		thrownBullet = Instantiate(bullet,Gun.transform.position,Quaternion.identity);
		thrownBullet.SetActive(true);
		// Applied once, ForceMode.Force acts for a single physics step, so launch speed is 1200 ×
		// fixedDeltaTime ÷ mass. For example, mass 1 at a 0.02 s step gives 24 m/s.
		thrownBullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1200f, ForceMode.Force);
		Gm.BananaCamera(thrownBullet);
	}
	public void ChangePosition () {
		Loading.OpenCloseObjectAnimation();
		// OpenCloseObjectAnimation runs once before and once after the move, 4 s apart, and the
		// teleport happens at the 2 s mark.
		StartCoroutine ("ChangePositionWait");

	}
	IEnumerator ChangePositionWait(){
		yield return new WaitForSeconds(2);
		gameObject.transform.position = NewPos.transform.position;
		StartCoroutine ("ChangePositionWaitMore");
	}
	IEnumerator ChangePositionWaitMore(){
		yield return new WaitForSeconds(2);
		Loading.OpenCloseObjectAnimation();

	}
	public void SwitchWeapon()
	{
		// SwitchBtn is re-enabled only by HammerUse, the HammerOpen animation's event, so it is
		// disabled only when that animation plays. While crouching, nothing changes.
		if(GetComponent<vThirdPersonMotor>().crouch ==false)
			SwitchBtn.interactable = false;
		// Each non-crouching call alternates between hiding and showing the punch and cake
		// buttons. Both branches fire the same HammerOpen trigger.
		if(Weapon && GetComponent<vThirdPersonMotor>().crouch ==false)
		{
			GetComponent<Animator>().SetTrigger("HammerOpen");
			CakeThrowBtn.gameObject.SetActive(false);
			Punch.gameObject.SetActive(false);
			Weapon = false;
		}
		else if(GetComponent<vThirdPersonMotor>().crouch ==false)
		{
			GetComponent<Animator>().SetTrigger("HammerOpen");
			Punch.gameObject.SetActive(true);
			CakeThrowBtn.gameObject.SetActive(true);
			Weapon = true;
		}
	}
	public void HammerUse()
	{
		SwitchBtn.interactable = true;
		// Flips the hammer on each call, independently of Weapon. The two stay in step only if
		// each SwitchWeapon leads to exactly one HammerUse.
		if(HammerActive)
		{
			HammerObject.SetActive(true);
			HammerActive =false;
		}
		else{
			HammerObject.SetActive(false);
			HammerActive =true;
		}
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "En") {
			// CurrentTarget updates on every En entry, even for enemies already listed.
			CurrentTarget = other.gameObject;
			if(!Enemies.Contains(other.gameObject)){
				Enemies.Add(other.gameObject);
                // Both flags clear when a new enemy is listed and set again when the last listed
                // enemy leaves.
                Detection = false;
                slowmoa_active = false;

            }
        }
        if (other.gameObject.tag == "FinalPoint") {
            Mission_One.Invoke();
			// DummyCharacter is optional. When present, the camera follows it and it walks toward
			// the Warehouse.
			if(DummyCharacter!=null){
			Cam.GetComponent<SmoothFollow>().target = DummyCharacter.transform;
			DummyCharacter.transform.LookAt(Warehouse.transform.position);
			DummyCharacter.GetComponent<Animator>().SetBool("Walk",true);
			}
            
        }
			
        if (other.gameObject.tag == "FinalPoint2") {
            Mission_Two.Invoke();
        }
        if (other.gameObject.tag == "Death") {
            // Touching "Death" empties the health before the damage coroutine runs.
            GetComponent<playerhealth>().hp = 0;
            GetComponent<playerhealth>().StartCoroutine(GetComponent<playerhealth>().Damage(0));
        }
        if (other.gameObject.tag == "Human") {
            if(!Humans.Contains(other.gameObject)){
				Humans.Add(other.gameObject);
			}
        }
      

        
    }
	
    IEnumerator MissionThree() {
        yield return new WaitForSeconds(2);
        Mission_Three.Invoke();
    }
    IEnumerator FireWait() {
        yield return new WaitForSeconds(1);
        // The coroutine runs on the CarDamage component, so it belongs to that object rather than
        // this one.
        CurrentCarDestroy.GetComponent<CarDamage>().StartCoroutine(CurrentCarDestroy.GetComponent<CarDamage>().EnemyDamage(1f));
    }
    void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "En") {
			if(Enemies.Contains(other.gameObject)){
				Enemies.Remove(other.gameObject);
				// The flags return only when the list empties. With two enemies inside and one
				// leaving, Count is 1 and both stay false.
				if(Enemies.Count == 0){
					slowmoa_active = true;
					Detection = true;
				}
            }
        }
        if (other.gameObject.tag == "Human") {
            
			if(Humans.Contains(other.gameObject)){
				Humans.Remove(other.gameObject);
			}
        }
    }
	IEnumerator FlashBackStory () {
		// The loading animation toggles at 2 s and again at 4 s, and FlashBack fires with the
		// second toggle.
		yield return new WaitForSeconds (2f);
		Loading.OpenCloseObjectAnimation();
		StartCoroutine ("FlashBackStart");
	}
	IEnumerator FlashBackStart () {
		yield return new WaitForSeconds (2f);
		Loading.OpenCloseObjectAnimation();
		FlashBack.Invoke();
	}
	public void AnimationToPlay (string anim) {
		GetComponent<Animator>().SetTrigger(anim);
	}
}
