// Stand-in for Unity's Cinemachine package: a virtual camera that moves to its Follow target each frame; the main
// camera follows it.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow { get; set; }
    }
}
