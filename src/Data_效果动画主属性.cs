/*
 * Plays 属性_初始动画 once on Spine track 0 at start and destroys the object when an animation event
 * arrives whose string payload is DEATH_END. The check compares the event's String value, not its
 * name, and Data_Ske must be assigned before Start.
 */
using DragonBones;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Data_效果动画主属性 : MonoBehaviour
{
    [Header("组件")]
        public UnityArmatureComponent   Data_Arm;
        public SkeletonAnimation        Data_Ske;
    [Header("属性")]
        public string                   属性_初始动画;

    // ---------------------

    void Start()
    {
        Data_Ske.AnimationState.Event += 响应_事件响应;
        Data_Ske.AnimationState.SetAnimation(0,属性_初始动画,false);
    }

    void Update()
    {
    }

    // ---------------------

    private void 响应_事件响应(TrackEntry Track,Spine.Event E)
    {
        if(E.String == "DEATH_END")
        {
            Destroy(gameObject);
        }
    }

    // ---------------------
}
