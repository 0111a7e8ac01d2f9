using UnityEngine;

/*
地图格子
*/
public class Data_地图格子 : MonoBehaviour
{
    /*
    方法
    */

    // 鼠标触碰
    public void 事件_触碰()
    {
    }

    // 鼠标点击
    public void 事件_点击()
    {
    }
}
