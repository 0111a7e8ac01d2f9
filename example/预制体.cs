/*
 * Builds prefabs on demand and caches them. 取 finds a static method named "建造_" plus the name by
 * reflection. The 单位 and 子弹 helpers set default data, run the caller's override, then size
 * colliders and add a skeleton child. 脚本 finishes each prefab by adding the AI script, pointing
 * its Data_主属性 at the root's data component, filling empty sound lists and assigning named
 * references.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Placeholder;
using Spine.Unity;
using DragonBones;
using UnityEngine;
using UnityEngine.Rendering;

/*
预制体：项目里每个预制体文件的内容。按名字取，第一次取时建造（方法名为 "建造_" + 名字，放在 example/预制体/ 下）。
美术是空白占位：骨骼数据只给每个动画片段长度和脚本等待的事件帧。
*/
public static partial class 预制体
{
    static readonly Dictionary<string, GameObject> 表 = new Dictionary<string, GameObject>();

    // 引擎重置后预制体随之消失，重新建造
    public static GameObject 取(string 名字)
    {
        // A cached object that compares equal to null is treated as missing; it is rebuilt and the
        // entry overwritten.
        if (表.TryGetValue(名字, out var 已有) && 已有 != null) { return 已有; }
        MethodInfo 建造 = typeof(预制体).GetMethod("建造_" + 名字, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        // Unknown names throw here; 存在 does the same lookup without throwing.
        if (建造 == null) { throw new ArgumentException("没有预制体: " + 名字); }
        GameObject 物体 = (GameObject)建造.Invoke(null, null);
        表[名字] = 物体;
        return 物体;
    }

    public static bool 存在(string 名字) => typeof(预制体).GetMethod("建造_" + 名字, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) != null;

    // 单位：根物体带 Data_单位主属性（默认身高 2、碰撞范围 0.4、地面）、身体碰撞箱和 AI 脚本；子物体为骨骼（SkeletonAnimation 或龙骨）与点击碰撞
    public static GameObject 单位<T>(string 名字, AnimationData 数据, Action<Data_单位主属性> 属性, params (string 字段, object 值)[] 引用) where T : MonoBehaviour
    {
        GameObject 根 = Engine.NewPrefab(名字);
        根.tag = "单位";
        Data_单位主属性 主属性 = 根.AddComponent<Data_单位主属性>();
        主属性.属性_名字 = 名字.Replace("AI_", "");
        主属性.判断_身高 = 2;
        主属性.判断_碰撞范围 = 0.4f;
        主属性.移动_当前方向 = 1;
        主属性.移动_前进方向 = 1;
        // The override runs before the colliders are sized, so a changed 判断_碰撞范围 or 判断_身高 shows up
        // in them.
        属性?.Invoke(主属性);

        BoxCollider2D 身体 = 根.AddComponent<BoxCollider2D>();
        // Width is twice the collision range with a floor of 0.5: the default 0.4 gives 0.8, and
        // 0.2 would give 0.5.
        身体.size = new Vector2(Math.Max(主属性.判断_碰撞范围 * 2, 0.5f), 1);

        (主属性.Data_Ske, 主属性.Data_Arm) = 骨骼子物体(根, 数据);

        GameObject 点击 = Engine.NewPrefab("点击碰撞", 根.transform);
        点击.tag = "点击碰撞";
        BoxCollider2D 点击框 = 点击.AddComponent<BoxCollider2D>();
        点击框.size = new Vector2(1.2f, 主属性.判断_身高);
        // The click box rises from the root by the unit's height; the default 2 gives an offset of
        // 1.
        点击框.offset = new Vector2(0, 主属性.判断_身高 / 2);

        脚本<T>(根, 引用);
        return 根;
    }

    // 子弹：根物体带 Data_子弹主属性 与碰撞箱，子物体为骨骼
    public static GameObject 子弹<T>(string 名字, AnimationData 数据, Action<Data_子弹主属性> 属性, params (string 字段, object 值)[] 引用) where T : MonoBehaviour
    {
        GameObject 根 = Engine.NewPrefab(名字);
        根.tag = "子弹";
        Data_子弹主属性 主属性 = 根.AddComponent<Data_子弹主属性>();
        主属性.抗性_生命值 = 1;
        主属性.抗性_生命值_上限 = 1;
        主属性.攻击_伤害 = 20;
        主属性.移动_移动方向 = new Vector2(1, 0);
        主属性.移动_前进方向 = 1;
        主属性.移动_移动速度 = 8;
        主属性.碰撞_碰撞箱厚度 = 0.3f;
        主属性.Data_Col = 根.AddComponent<BoxCollider2D>();
        主属性.Data_Col.size = new Vector2(0.3f, 0.3f);
        属性?.Invoke(主属性);

        (主属性.Data_Ske, 主属性.Data_Arm) = 骨骼子物体(根, 数据);

        脚本<T>(根, 引用);
        return 根;
    }

    // 骨骼子物体：Spine 骨骼带 MeshRenderer，龙骨骨架；两者都带 SortingGroup
    static (SkeletonAnimation, UnityArmatureComponent) 骨骼子物体(GameObject 根, AnimationData 数据)
    {
        GameObject 骨骼 = Engine.NewPrefab("骨骼", 根.transform);
        骨骼.AddComponent<SortingGroup>();
        // Spine data gets a MeshRenderer and SkeletonAnimation, and any other data gets a
        // dragon-bones armature; exactly one tuple member is non-null.
        if (数据 is SkeletonDataAsset 骨骼数据)
        {
            骨骼.AddComponent<MeshRenderer>();
            SkeletonAnimation 动画 = 骨骼.AddComponent<SkeletonAnimation>();
            动画.skeletonDataAsset = 骨骼数据;
            return (动画, null);
        }
        UnityArmatureComponent 骨架 = 骨骼.AddComponent<UnityArmatureComponent>();
        骨架.armatureData = 数据;
        return (null, 骨架);
    }

    // 挂上脚本：主属性字段指向本物体的数据，空的音效列表各放一个只有名字的音效，其余引用按字段名给出
    public static T 脚本<T>(GameObject 根, params (string 字段, object 值)[] 引用) where T : MonoBehaviour
    {
        T 脚本 = 根.AddComponent<T>();
        foreach (FieldInfo 字段 in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (字段.Name == "Data_主属性")
            {
                // GetComponent is called with the field's own type, so a bullet script receives
                // Data_子弹主属性 and a unit script receives Data_单位主属性.
                字段.SetValue(脚本, typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(字段.FieldType).Invoke(根, null));
            }
            // Only lists already created by a field initializer and still empty get a clip, named
            // from the root's name and the field name without 音效_.
            if (字段.GetValue(脚本) is List<AudioClip> 音效 && 音效.Count == 0)
            {
                音效.Add(new AudioClip(根.name + "_" + 字段.Name.Replace("音效_", "")));
            }
        }
        foreach (var (名字, 值) in 引用)
        {
            FieldInfo 字段 = typeof(T).GetField(名字) ?? throw new ArgumentException(typeof(T).Name + " 没有字段 " + 名字);
            // A string given for a GameObject field is treated as a prefab name and built through
            // 取, as in ("物体_僵尸鸽子", "AI_僵尸鸽子").
            字段.SetValue(脚本, 值 is string 预制体名 && 字段.FieldType == typeof(GameObject) ? 取(预制体名) : 值);
        }
        return 脚本;
    }

    // 占位骨骼数据：片段名、长度、是否循环、事件帧（名字, 时间, 名字, 时间 ...）
    public static SkeletonDataAsset 骨骼() => new SkeletonDataAsset();
    public static AnimationData 龙骨() => new AnimationData();
}
