/*
 * Runs a Spine-animated object that idles until an enemy unit touches its trigger, then starts
 * driving along 移动_前进方向 and keeps going. A touched unit is affected only if it is an enemy, is not
 * tagged Boss and still has 抗性_生命值 above zero: its 生命值 is set to 0 and it is turned to face back
 * toward this object. Each hit sets a 0.25 pause, during which speed is held at 2; after the pause
 * the speed eases back toward 6. The animation is restarted only when the requested name changes.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class AI_割草机 : MonoBehaviour
{
    // 成员变量: 
    public SkeletonAnimation Data_Ske;

    public int 判断_阵营 = 1;

    public bool 状态_启动;
    public float 属性_停顿;
    public float 属性_速度 = 6;

    public float 移动_前进方向 = 1;

    public string 动画_当前动画;
    public string 动画_播放动画;

    // 方法: 
    void Start()
    {
        // 改变动画
        动画_当前动画 = "idle";
        // Calling Update once from Start applies the scale, the first "idle" animation and the
        // sorting order before the first frame is drawn.
        Update();
    }

    void Update()
    {
        transform.localScale = new Vector3(移动_前进方向, 1, 1);
        if (动画_当前动画 != 动画_播放动画)
        {
            动画_播放动画 = 动画_当前动画;
            // The animation name gets a "0" suffix, so "walk" plays the looping "walk0" clip.
            Data_Ske.AnimationState.SetAnimation(0, 动画_播放动画 + "0", true);
        }
        if (状态_启动)
        {
            动画_当前动画 = "walk";
            if (属性_停顿 > 0)
            {
                // The pause counts down in game-speed-scaled time, and every new hit resets it to
                // 0.25.
                属性_停顿 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                属性_速度 = 2;
                transform.Translate(new Vector3(移动_前进方向, 0, 0) * 属性_速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            }
            else
            {
                // Speed eases toward 6 by a fraction of the gap each frame. For example, with a
                // factor of 0.04 a speed of 2 becomes 2.16.
                属性_速度 = Mathf.Lerp(属性_速度, 6, Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 2);
                transform.Translate(new Vector3(移动_前进方向, 0, 0) * 属性_速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
            }
            
        }
        else
        {
            动画_当前动画 = "idle";
        }
        // A lower y gives a higher sorting order, so it draws in front: y = 1.5 gives -150, and y
        // = -2 gives 200.
        Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 data = collision.GetComponent<Data_单位主属性>();
        if (data != null)
        {
            if (!data.判断_标签_Boss)
            {
                if (data.抗性_生命值 > 0)
                {
                    if (data.判断_阵营 != 判断_阵营)
                    {
                        状态_启动 = true;
                        属性_停顿 = 0.25f;
                        data.抗性_生命值 = 0;
                        data.移动_当前方向 = -移动_前进方向;
                    }
                }
            }
        }
    }
}
