// Stand-in for the Spine runtime's UI skeleton: no skeleton is drawn, the animation state only
// keeps the name of the animation that plays, for the screen.
namespace Spine
{
    public class AnimationState
    {
        public string current { get; private set; }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = animationName;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();
    }
}
