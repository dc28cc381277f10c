// Stand-in for the DragonBones runtime (namespace DragonBones): a component type that the scripts
// only hold.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour { }
}
