// Stand-in for the EasyTween UI animation package: the panel toggles between open (active) and
// closed (inactive); it starts open when its GameObject was active when the component was added.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    bool open;

    public EasyTween()
    {
        open = gameObject.activeSelf;
    }

    public void OpenCloseObjectAnimation()
    {
        open = !open;
        gameObject.SetActive(open);
    }
}
