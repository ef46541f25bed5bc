// Stand-in for Unity's Standard Assets: AICharacterControl is an empty behaviour here.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour { }
}
