/*
 * Types a string into a Text character by character as a coroutine, waiting between characters.
 * Once the last character is shown, OkBtn is activated and made interactable. ChangeValue makes
 * the remaining characters type faster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WriteMyText : MonoBehaviour
{
    public GameObject OkBtn;
    public Text obj;
    public string text;
    bool ChangeSpeed;
    public Button Skip;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public float speed = 2f;
    public IEnumerator writetheText(Text obj, string text, float speed)
    {
        string gradualText = string.Empty;
        // For an empty string the loop never runs, so OkBtn is not activated.
        obj.text = "_";
        for (int i = 0; i < text.Length; i++)
        {

            gradualText += text[i];
            obj.text = gradualText;
            // A skip request sets the remaining delay to 0.015 s per character. For example, 100
            // characters left take 1.5 s instead of 5 s at 0.05.
            if (ChangeSpeed)
            {
                ChangeSpeed = false;
                speed = 0.015f;
            }
            yield return new WaitForSeconds(speed);
            if (i == text.Length - 1)
            {
                OkBtn.SetActive(true);
                OkBtn.GetComponent<Button>().interactable = true;


            }
        }
        obj.text = text;

    }
    public void ChangeValue()
    {
        // Read and cleared by the next character step of the running coroutine.
        ChangeSpeed = true;
        Skip.interactable = false;
           
    }
}
