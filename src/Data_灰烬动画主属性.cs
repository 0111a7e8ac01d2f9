/*
 * On Start, drops the object onto 属性_落地Y and plays the non-looping "death" clip on track 0. It
 * destroys the object once the clip raises an event whose String is "DEATH_END".
 */
using Spine.Unity;
using UnityEngine;

/*
灰烬动画主属性，灰烬/电击死亡
*/
public class Data_灰烬动画主属性 : MonoBehaviour
{
    [Header("组件")]
    public SkeletonAnimation Data_Ske;              // 死亡动画（子物体）

    [Header("属性")]
    public float 属性_落地Y;                        // 落地Y

    // 落到地面线上播放死亡片段
    void Start()
    {
        transform.position = new Vector3(transform.position.x, 属性_落地Y, transform.position.z);
        Data_Ske.AnimationState.SetAnimation(0, "death", false);
        Data_Ske.AnimationState.Event += 响应_事件响应;
    }

    // 片段结束时移除
    void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        if (E.String == "DEATH_END")
        {
            Destroy(gameObject);
        }
    }
}
