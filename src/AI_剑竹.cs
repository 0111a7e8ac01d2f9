using UnityEngine;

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
}
