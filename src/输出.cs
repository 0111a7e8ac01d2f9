/*
 * Static helpers for playing a sound and for applying damage, knockback, timed status and a
 * bullet's side. 输出_伤害 edits the target's Data_单位主属性 numbers first. It then sends 事件响应_伤害 with the
 * damage as it stood before the armour split, so receivers see the health already changed.
 */
using UnityEngine;

/*
输出，全局输出函数（音效、伤害、击退、状态、阵营）
*/
public static class 输出
{
    // 播放音效，音量为设置里保存的音效音量
    public static void 输出_音效(AudioClip 音效)
    {
        Vector3 位置 = Camera.main != null ? Camera.main.transform.position : Vector3.zero;
        AudioSource.PlayClipAtPoint(音效, 位置, PlayerPrefs.GetFloat("设置_音效", 1.0f));
    }

    // 伤害：先扣防具再扣生命值，然后通知目标的 事件响应_伤害
    public static void 输出_伤害(GameObject 目标, GameObject 来源, float 伤害, float 力度, float 击退, float 方向, 伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型, float 破甲比例, float 防具穿透)
    {
        Data_单位主属性 D = 目标.GetComponent<Data_单位主属性>();
        if (D != null)
        {
            // 脆弱的单位多受一半伤害
            if (D.状态_脆弱 > 0) { 伤害 *= 1.5f; }

            // 规则：防具穿透（0-1）那一份伤害绕过防具直接扣生命值；其余打在防具上，
            // 对防具的伤害乘以（1 + 破甲比例）；防具扛不住的部分按原伤害溢出到生命值
            float 生命伤害 = 伤害;
            if (D.抗性_防具_生命值 > 0)
            {
                // Example: 伤害 10, 防具穿透 0.3, 破甲比例 0.5 and armour 6 give 穿透 3 and 防具伤害 10.5. Then 溢出
                // is (10.5 − 6) / 1.5 = 3, armour drops to 0, and 生命伤害 is 6.
                float 穿透 = 伤害 * Mathf.Clamp01(防具穿透);
                float 防具伤害 = (伤害 - 穿透) * (1 + 破甲比例);
                float 溢出 = Mathf.Max(0, 防具伤害 - D.抗性_防具_生命值) / (1 + 破甲比例);
                D.抗性_防具_生命值 = Mathf.Max(0, D.抗性_防具_生命值 - 防具伤害);
                生命伤害 = 穿透 + 溢出;
            }
            D.抗性_生命值 -= 生命伤害;
            Debug.Log($"伤害 {D.属性_名字} ← {(来源 != null ? 来源.name : "")} {伤害:0.#} 生命值 {D.抗性_生命值:0.#} 防具 {D.抗性_防具_生命值:0.#}");
        }

        // With Unity's default options, SendMessage logs an error when no script on the target has
        // 事件响应_伤害.
        目标.SendMessage("事件响应_伤害", new object[] { 目标, 来源, 伤害, 力度, 击退, 方向, 属性类型, 弹药类型 });
    }

    // 击退：沿 x 方向推开
    public static void 输出_击退(GameObject 目标, float 击退, float 方向)
    {
        目标.transform.position += new Vector3(击退 * 方向, 0, 0);
    }

    // 状态（晕厥、冰冻、脆弱）：持续时间取已有与新给的较长者
    public static void 输出_状态(Data_单位主属性 目标, string 状态, int 时间)
    {
        switch (状态)
        {
            case "晕厥": 目标.状态_晕厥 = Mathf.Max(目标.状态_晕厥, 时间); break;
            case "冰冻": 目标.状态_冰冻 = Mathf.Max(目标.状态_冰冻, 时间); break;
            case "脆弱": 目标.状态_脆弱 = Mathf.Max(目标.状态_脆弱, 时间); break;
        }
        Debug.Log($"状态 {目标.属性_名字} {状态} {时间}");
    }

    // 子弹阵营
    public static void 输出_阵营_子弹(Data_子弹主属性 子弹, int 阵营)
    {
        子弹.判断_阵营 = 阵营;
    }
}
