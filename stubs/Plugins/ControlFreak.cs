// Stand-in for the Control Freak touch controller: fields only.
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public TouchStick[] sticks;
}

[System.Serializable]
public class TouchStick
{
    public bool disableGui;
}
