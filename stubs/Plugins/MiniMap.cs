// Stand-in for the minimap package's bl_MiniMapItem: hiding an item disables it.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem()
    {
        enabled = false;
    }
}
