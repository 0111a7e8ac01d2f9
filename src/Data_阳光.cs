/*
 * Start picks a random landing height in the 属性_落地Y range. While the object is above it, Update
 * moves it by 速度_Y速度 scaled by game speed and clamps at that height. 事件_拾取 adds 属性_阳光数量 to the UI
 * manager's 属性_阳光 once and destroys the object.
 */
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
    public int 属性_阳光数量 = 25;                   // 拾取得到的阳光
    public float 属性_落地Y下限;                     // 天降阳光落点（草坪上）
    public float 属性_落地Y上限;

    [Header("速度")]
    public float 速度_Y速度;                         // Y速度

    [Header("状态")]
    public bool 状态_拾取;                           // 已拾取
    public float 状态_落地Y;                         // 本次落点

    /*
    生命周期
    */

    void Start()
    {
        状态_落地Y = Random.Range(属性_落地Y下限, 属性_落地Y上限);
    }

    // 随游戏速度下落，落到草坪上停住
    void Update()
    {
        if (transform.position.y > 状态_落地Y)
        {
            // Falling needs a negative 速度_Y速度; the Max below stops one long frame from passing
            // 状态_落地Y.
            Vector3 位置 = transform.position + new Vector3(0, 速度_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, 0);
            位置.y = Mathf.Max(位置.y, 状态_落地Y);
            transform.position = 位置;
        }
    }

    /*
    方法
    */

    // 拾取：只算一次，阳光加到UI管理器，阳光消失
    public void 事件_拾取()
    {
        if (状态_拾取) { return; }
        状态_拾取 = true;
        Manager_UI管理器.GetManager.属性_阳光 += 属性_阳光数量;
        Destroy(gameObject);
    }
}
