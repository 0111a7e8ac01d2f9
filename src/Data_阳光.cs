using UnityEngine;

/*
阳光
*/
public class Data_阳光 : MonoBehaviour
{
    // 阳光类型
    public enum 类型_阳光类型
    {
        天降,                                       // 天上落下
    }

    [Header("属性")]
    public 类型_阳光类型 属性_阳光类型;               // 阳光类型

    [Header("速度")]
    public float 速度_Y速度;                         // Y速度

    /*
    方法
    */

    // 拾取
    public void 事件_拾取()
    {
    }
}
