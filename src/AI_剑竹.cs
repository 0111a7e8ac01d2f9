/*
 * Runs 剑竹 as a small animation state machine. 动画_当前动画 holds the wanted state; health and stun
 * checks change it every frame. 更新_动画更新 starts a clip only when the wanted state differs from
 * 动画_播放动画. Spine events send redy and spell back to idle and destroy the unit at DEATH_END. Skill
 * charge accumulates in scaled game time up to 技能_间隔上限 and restarts whenever a spell begins.
 */
using Spine;
using UnityEngine;
using UnityEngine.Rendering;

/*
剑竹，点击释放技能
*/
public class AI_剑竹 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("技能")]
    public float 技能_间隔;                          // 技能间隔计时
    public float 技能_间隔上限;                      // 技能间隔上限

    //生命周期

    void Start()
    {
        // 沙盒模式或已初始化的单位直接站立，否则先播放出场
        if (!Data_主属性.状态_初始化 && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        // The handler is attached before the first update, so events from the opening clip are
        // caught.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Calling Update here applies the first clip, scale and sort order in the same frame the
        // unit starts.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    //功能

    void 更新_生命值更新()
    {
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // This runs every frame before the state update, which never replaces death with yj.
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "idle")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        // 技能间隔随游戏时间充能（释放技能时不充）；点击由 Manager_UI管理器 处理
        if (Data_主属性.动画_当前动画 != "spell" && 技能_间隔 < 技能_间隔上限)
        {
            // At speed 1 a full 10-second cap takes 10 seconds, or 20 while frozen (状态_全局动画 0.5).
            // At game speed 0, as during card selection, it does not grow.
            技能_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "idle";
        }
    }

    public void 更新_动画更新()
    {
        // A direction of -1 mirrors the unit on x while keeping y and z at its size.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            // 技能开始时技能间隔重新计时
            if (Data_主属性.动画_播放动画 == "spell")
            {
                技能_间隔 = 0;
            }
            // 只有站立与晕厥循环，其余靠 *_END 事件回到站立
            bool 循环 = Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj";
            // Clip names are the state plus "0", so "spell" plays "spell0" as defined in the
            // prefab.
            Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + "0", 循环);
        }
        // Playback uses the same factors as charging, so freezing halves it and game speed 0
        // pauses it.
        Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
    }

    public void 更新_层更新()
    {
        // Lower units draw in front: y = 2 gives -200, y = 0 gives 0.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    //事件

    void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
        }
    }
}
