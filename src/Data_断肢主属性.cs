/*
 * Moves a detached piece in game-speed time until it lands, then removes it after 1.5 seconds; the
 * root carries the x motion and the 图像 child carries the height.
 */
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

    [Header("状态")]
    public bool 状态_落地;                          // 已落地
    public float 状态_停留;                         // 落地后停留时间

    // 从断开处飞出：根物体沿 x 移动，图像带着高度受重力下落，落到 Y落点 后停留片刻移除
    void Update()
    {
        float 时间 = Time.deltaTime * (Manager_游戏管理器.GetManager != null ? Manager_游戏管理器.GetManager.游戏属性_游戏速度 : 1f);
        if (!状态_落地)
        {
            transform.position += new Vector3(X速度 * 时间, 0, 0);
            图像.localPosition += new Vector3(0, Y速度 * 时间, 0);
            // Gravity is 20 units per second squared and is applied after the move, so the first
            // frame uses the launch Y速度.
            Y速度 -= 20 * 时间;
            // Y落点 is a world height, compared against 图像's world y.
            if (图像.position.y <= Y落点)
            {
                图像.position = new Vector3(图像.position.x, Y落点, 图像.position.z);
                状态_落地 = true;
            }
        }
        else
        {
            状态_停留 += 时间;
            if (状态_停留 >= 1.5f)
            {
                Destroy(gameObject);
            }
        }
    }
}
