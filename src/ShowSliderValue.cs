/*
 * Shows a slider's 0–1 value as a whole percentage in the attached Text. For example, 0.456
 * becomes 45.6 and rounds to "46%".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{
    public void UpdateLabel(float value)
    {
        Text myText = GetComponent<Text>();
        if (myText != null)
        {
            myText.text = Mathf.RoundToInt(value * 100) + "%";
        }
    }

}
