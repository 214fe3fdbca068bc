// Stand-in for Standard Assets' CameraMotionBlur image effect (not its code): switched on and off, nothing drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class CameraMotionBlur : MonoBehaviour { }
}
