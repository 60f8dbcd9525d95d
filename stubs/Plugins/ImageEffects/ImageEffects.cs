// Plain stand-ins for the camera image effects (motion blur, antialiasing, sun shafts), not the
// real things: nothing is drawn. They are components whose enabled state the game sets and a run
// can show.
using UnityEngine;

public class MotionBlur : MonoBehaviour { }

public class AntialiasingAsPostEffect : MonoBehaviour { }

public class SunShafts : MonoBehaviour { }
