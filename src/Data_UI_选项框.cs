using UnityEngine;

/*
UI选项框（加速、暂停、菜单）
*/
public class Data_UI_选项框 : MonoBehaviour
{
    [Header("状态")]
    public bool 状态_选中;                           // 选中
}
