/*
 * Drives a thrown object that flies in an arc toward 移动_目标点 while spinning. Its height falls under
 * a constant gravity, and it dies when that height drops below zero. It deals no damage by itself.
 * On death it plays a sound and the "zd_death" animation, and, while fewer than 60 objects tagged
 * "僵尸鸽子" exist, it spawns one at the target point. The "DEATH_END" event then destroys it.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Spine;

public class BAI_养鸽僵尸面包屑 : MonoBehaviour
{
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    [Header("物体")]
    public GameObject 物体_僵尸鸽子;

    [Header("判断")]
    public bool 判断_落地;
    private void Start()
    {
        // 改变动画
        Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_idle", true);
        FixedUpdate();
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
    }
    void FixedUpdate()
    {
        // 改变模型位置
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // 改变显示层数
        Data_主属性.Data_Ske.GetComponent<MeshRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        if (Data_主属性.抗性_生命值 > 0)
        {
            // 转动
            Data_主属性.Data_Ske.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -900 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
            // 下落
            Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度  * Data_主属性.移动_速度倍率;
            Data_主属性.移动_Y速度 -= 50 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度  * Data_主属性.移动_速度倍率;
            // 落地
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;
                Data_主属性.抗性_生命值 = 0;
            }
        }
        // 移动控制 
        // 存活时向指定方向移动
        if (Data_主属性.抗性_生命值 > 0)
        {
            // The direction is recomputed every step, so the object heads straight at the target
            // even if the target point changes.
            Data_主属性.移动_移动方向 = (Vector2)(((Vector3)Data_主属性.移动_目标点 - transform.position).normalized);
            this.transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
            // 落点修正
            if (Vector3.Distance(transform.position, Data_主属性.移动_目标点) <= ((Data_主属性.移动_移动速度 * Time.deltaTime) * Manager_游戏管理器.GetManager.游戏属性_游戏速度))
            {
                transform.position = Data_主属性.移动_目标点;
            }
        }
        // 死亡后移除
        if (Data_主属性.抗性_生命值 <= 0 && Data_主属性.状态_命中 == false)
        {
            // 状态_命中 makes the sound, animation and spawn run only on the first dead step;
            // destruction waits for the "DEATH_END" animation event.
            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(0, "zd_death", false);
            //生成僵尸鸽子
            if (GameObject.FindGameObjectsWithTag("僵尸鸽子").Length < 60)
            {
                // The pigeon spawns at the target point, not where the crumb landed, and takes the
                // crumb's side, row and facing.
                Data_单位主属性 鸽子data = Instantiate(物体_僵尸鸽子, Data_主属性.移动_目标点, Quaternion.identity).GetComponent<Data_单位主属性>();
                鸽子data.判断_阵营 = Data_主属性.判断_阵营;
                鸽子data.判断_行 = Data_主属性.判断_行;
                鸽子data.移动_前进方向 = Data_主属性.移动_前进方向;
            }
        }
    }
    private void Update()
    {
       
    }
    // 响应事件响应
    void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        if (E.String == "DEATH_END")
        {
            Destroy(gameObject);
        }
    }
}
