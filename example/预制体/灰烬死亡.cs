/*
 * Builds the ash-death and electric-death prefabs through one helper, so the two differ only in
 * name. Each gets a Spine child with a single non-looping clip that raises DEATH_END at its
 * 1.5-second end.
 */
using Placeholder;
using UnityEngine;

public static partial class 预制体
{
    // 灰烬死亡与电击死亡：根物体带 Data_灰烬动画主属性，骨骼子物体播放死亡片段
    static GameObject 建造_灰烬死亡() => 死亡动画("灰烬死亡");
    static GameObject 建造_电击死亡() => 死亡动画("电击死亡");

    static GameObject 死亡动画(string 名字)
    {
        GameObject 根 = Engine.NewPrefab(名字);
        Data_灰烬动画主属性 灰烬 = 根.AddComponent<Data_灰烬动画主属性>();
        GameObject 骨骼 = Engine.NewPrefab("骨骼", 根.transform);
        灰烬.Data_Ske = 骨骼.AddComponent<Spine.Unity.SkeletonAnimation>();
        灰烬.Data_Ske.skeletonDataAsset = 预制体.骨骼().Add("death", 1.5f, false, "DEATH_END", 1.5f);
        骨骼.AddComponent<MeshRenderer>();
        return 根;
    }
}
