using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The eight tracks share one builder.
        static void Track(CWConstants.SCENE_ENUM level)
        {
            MainCamera();
            Dress(level);
        }

        /// <summary>The track's dressing: effects, sound and scenery components (TrackDressing.cs).</summary>
        static partial void Dress(CWConstants.SCENE_ENUM level);
    }
}
