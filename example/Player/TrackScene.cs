using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The eight tracks share one builder.
        static void Track(CWConstants.SCENE_ENUM level)
        {
            MainCamera();
        }
    }
}
