/*
 * Assembles the lawnmower prefab by hand instead of through the unit builder. A root carries a 1.2
 * by 1 box collider and the AI_割草机 script. A child carries the Spine skeleton, mesh renderer and
 * sorting group, and the script is handed that skeleton.
 */
using Placeholder;
using UnityEngine;
using UnityEngine.Rendering;

public static partial class 预制体
{
    // 割草机：不是单位（没有 Data_单位主属性），根物体带碰撞箱与脚本，骨骼子物体播放 idle0 / walk0
    static GameObject 建造_AI_割草机()
    {
        GameObject 根 = Engine.NewPrefab("AI_割草机");
        根.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1);
        GameObject 骨骼子 = Engine.NewPrefab("骨骼", 根.transform);
        Spine.Unity.SkeletonAnimation 骨骼动画 = 骨骼子.AddComponent<Spine.Unity.SkeletonAnimation>();
        骨骼动画.skeletonDataAsset = 骨骼().Add("idle0", 1f, true).Add("walk0", 0.5f, true);
        骨骼子.AddComponent<MeshRenderer>();
        骨骼子.AddComponent<SortingGroup>();
        AI_割草机 割草机 = 根.AddComponent<AI_割草机>();
        割草机.Data_Ske = 骨骼动画;
        return 根;
    }
}
