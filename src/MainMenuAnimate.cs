using UnityEngine;

/// <summary>
/// Plays the opening tween of each main menu button that isn't shown, so a replay never hides one.
/// It plays once while Starter is false; UIController resets Starter when the menu is shown again.
/// </summary>
public class MainMenuAnimate : MonoBehaviour
{
    public GameObject[] MainMenuBtn;

    public bool Starter;

    public void MainMenuAnimation()
    {
        if (!Starter)
        {
            Starter = true;
            for (int i = 0; i < MainMenuBtn.Length; i++)
            {
                if (!MainMenuBtn[i].activeSelf)
                {
                    MainMenuBtn[i].GetComponent<EasyTween>().OpenCloseObjectAnimation();
                }
            }
        }
    }
}
