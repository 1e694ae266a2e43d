// Stand-in for Cinemachine: virtual cameras hold their priority; nothing blends.
using UnityEngine;

namespace Cinemachine.Utility { }

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;
    }
}
