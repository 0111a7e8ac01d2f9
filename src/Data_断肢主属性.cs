using UnityEngine;

/*
断肢主属性，被击飞的部件
*/
public class Data_断肢主属性 : MonoBehaviour
{
    [Header("组件")]
    public Transform 图像;                          // 图像

    [Header("属性")]
    public float 尺寸;                              // 尺寸
    public float Y落点;                             // 落地Y
    public float X速度;                             // X速度
    public float Y速度;                             // Y速度
}
