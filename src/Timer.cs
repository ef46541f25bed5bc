/*
 * Countdown clock. While allowTimer is set, it subtracts frame time each frame and shows
 * minutes:seconds. Once the clock reaches zero, it invokes Time_Over and turns itself off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class Timer : MonoBehaviour {
	#region variables
	[SerializeField]
	public TriggerEvent Time_Over;
	public Text timerText;
	public float Level_clockTime;
	public bool allowTimer = true;
	private bool canshow =true;
	#endregion
	[System.Serializable]
	public class TriggerEvent : UnityEvent{

	}
	// Use this for initialization
	void Start () {
	
	}
	public void LevelTimer () {
		if(Level_clockTime > 0)
		{
			Level_clockTime -= Time.deltaTime;
		}
		// The cast truncates: 125.7 s shows 02:05, and a small negative leftover such as -0.01
		// becomes 0, showing 00:00.
		int seconds =(int) Level_clockTime % 60;
		int minutes =(int) Level_clockTime / 60;
		timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
	}
	
	// Update is called once per frame
	void Update () {
		if(allowTimer){
		LevelTimer();
		if(Level_clockTime <=0){
			// Fires once, because allowTimer clears in the same frame. Re-enabling allowTimer with
			// the clock at or below zero fires it again immediately.
			Time_Over.Invoke();
			if(canshow){
			canshow = false;
			}
			allowTimer = false;
			
		}
		}
	}
}
