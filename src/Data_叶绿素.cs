/*
 * On its first 事件_拾取 call, adds 属性_叶绿素数量 to the UI manager's 属性_叶绿素, then destroys its own game
 * object.
 */
using UnityEngine;

/*
叶绿素
*/
public class Data_叶绿素 : MonoBehaviour
{
    [Header("属性")]
    public int 属性_叶绿素数量 = 1;                  // 拾取得到的叶绿素

    [Header("状态")]
    public bool 状态_拾取;                           // 已拾取

    /*
    方法
    */

    // 拾取：只算一次，叶绿素加到UI管理器，叶绿素消失
    public void 事件_拾取()
    {
        if (状态_拾取) { return; }
        状态_拾取 = true;
        Manager_UI管理器.GetManager.属性_叶绿素 += 属性_叶绿素数量;
        Destroy(gameObject);
    }
}
