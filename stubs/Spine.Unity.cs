// Stand-in for the Spine runtime's Unity component (namespace Spine.Unity): it draws nothing and
// gives each object its own animation state.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState AnimationState { get; private set; }

        void Awake()
        {
            AnimationState = new Spine.AnimationState();
        }
    }
}
