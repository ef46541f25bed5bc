// Stand-in for the Invector third-person controller: fields only, since moving a body by input is
// the device's and the renderer's part.
using UnityEngine;
using UnityEngine.UI;

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        public bool crouch;
    }
}

namespace Invector.CharacterController
{
    public class vTopDownController : vThirdPersonMotor
    {
        public float timeScale = 1;
        public bool LockMovement;
    }
}

namespace Invector.UI
{
    public class vHUDController : MonoBehaviour
    {
        public static vHUDController instance;
        public Image damageImage;
        public bool damaged;

        void Awake()
        {
            instance = this;
        }
    }
}

public class v3rdPersonCamera : MonoBehaviour
{
    public Transform target;
}
