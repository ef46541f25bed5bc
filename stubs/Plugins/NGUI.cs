// Stand-in for the NGUI tweens (UITweener, TweenScale): fields only.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style;
}

public class TweenScale : UITweener { }
