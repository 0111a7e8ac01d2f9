using UnityEngine;

/*
UI选项框（加速、暂停、菜单）
*/
public class Data_UI_选项框 : MonoBehaviour
{
    [Header("状态")]
    public bool 状态_选中;                           // 选中

    /*
    方法
    */

    // 点击按钮：切换选中，游戏速度由 Manager_UI管理器.更新_选项 读取
    public void 事件_点击()
    {
        // Each click flips the state, so two clicks restore it.
        状态_选中 = !状态_选中;
    }
}
