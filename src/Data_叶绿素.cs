using UnityEngine;

/*
叶绿素
*/
public class Data_叶绿素 : MonoBehaviour
{
    /*
    方法
    */

    // 拾取
    public void 事件_拾取()
    {
    }
}
