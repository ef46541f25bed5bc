using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

/// <summary>
/// Per-enemy health bar handling; events are wired in the inspector and fire as health drops.
/// </summary>
public class CarDamage : MonoBehaviour
{
    [SerializeField]
    public TriggerEvent ThisKilled;

    public TriggerEvent AllKilled;
    
    public TriggerEvent NoOfKilled;

    public TriggerEvent Fire;

    public TriggerEvent Smoke;

    bool InvokeBool = true , canshow = true;

    public int NoKill;
    public GameObject PlayerFighting;

    public Image EnemyHealthIm;

    public GameManager Gm;
    // Start is called before the first frame update
    void Start()
    {
        Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        
    }
    
    /// <summary>
    /// Serializable so the event can be assigned in the Unity inspector.
    /// </summary>
    [Serializable]
    public class TriggerEvent : UnityEvent
    {

    }

    /// <summary>
    /// Coroutine: subtracts amount from the bar's fill, which Unity clamps to 0..1, so overkill
    /// still lands exactly on 0.
    /// </summary>
    public IEnumerator EnemyDamage(float amount)
    {
        EnemyHealthIm.GetComponent<Image>().fillAmount = EnemyHealthIm.GetComponent<Image>().fillAmount - amount;

        // InvokeBool lets a car that is already at zero die only once.
        if (EnemyHealthIm.GetComponent<Image>().fillAmount == 0 && InvokeBool)
        {
            InvokeBool = false;
            EnemyHealthIm.GetComponent<Image>().enabled = false;
            // Adding a Rigidbody lets the dead car fall under physics; mass 500 makes it heavy
            // when hit.
            gameObject.AddComponent<Rigidbody>();
            gameObject.GetComponent<Rigidbody>().mass = 500;
            EnemyHealthIm.GetComponent<Image>().enabled = false;
            ThisKilled.Invoke();
          
           // Both checks read GameManager counters, so ThisKilled listeners may update them first.
           if (Gm.EnemyDefeated >= Gm.LevelEnemies)
                AllKilled.Invoke();
           if (NoKill<=Gm.EnemyDefeated)
            {
                NoOfKilled.Invoke();
            }

            Fire.Invoke();

            yield return new WaitForSeconds(2.0f);

        }

        // Smoke only fires while fill is strictly between 0.4 and 0.5, after a one-second delay.
        if (EnemyHealthIm.GetComponent<Image>().fillAmount >0.4 && EnemyHealthIm.GetComponent<Image>().fillAmount < 0.5)
        {
            yield return new WaitForSeconds(1);
            Smoke.Invoke();
        }

       
    }
}
