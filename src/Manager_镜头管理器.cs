/*
 * Moves the camera. Update eases the transform toward the target 位置, 震动 jolts it away from that
 * target for Update to ease back, and 更新_摄像机校正 slides the main camera so its right edge stays near
 * 摄像机校正点.
 */
using UnityEngine;

public class Manager_镜头管理器 : MonoBehaviour
{
    // 获取数据
    public static Manager_镜头管理器 GetManager;

    // 摄像机位置
    public Vector3 位置;

    // 摄像机校正
    public bool 摄像机校正 = true;                  // 摄像机校正开关
    public float 摄像机校正点 = 17.5f;              // 摄像机校正点
    public float 摄像机校正速度 = 10.0f;            // 摄像机校正速度

    void Awake()
    {
        GetManager = this;
    }

    void Start()
    {
        位置 = transform.position;
    }

    void Update()
    {
        更新_摄像机校正();

        if (transform.position != 位置)
        {
            // Each frame covers deltaTime*5 of the remaining distance, about 8% at 60 fps, so the
            // movement slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, 位置, Time.deltaTime * 5);
        }
    }

    public void 震动(float 幅度)
    {
        // The offset is vertical only. Normalizing makes it exactly 幅度 up or down, so 0.3 gives
        // ±0.3.
        transform.position = 位置 + new Vector3(0, Random.Range(-1f, 1f), 0).normalized * 幅度;
    }

    public void 更新_摄像机校正()
    {
        // 摄像机校正, 移动中心定位，获取最右侧的世界坐标，通过X值判断摄像机应该移动的方向
        Vector2 右下角 = Camera.main.ViewportToWorldPoint(new Vector2(1, 0));
        // There is a dead zone of 1 on either side. With the point at 17.5, the right edge is
        // pushed left above 18.5 and right below 16.5, at 10 units per second.
        if (右下角.x > 摄像机校正点 + 1.0f)
        {
            //移动摄像机造成偏移不会被纠正,现使得目标位置等于实际偏离位置
            Camera.main.transform.position += Vector3.left * 摄像机校正速度 * Time.deltaTime;
            位置 = new Vector3(Camera.main.transform.position.x, 位置.y, 位置.z);
        }
        if (右下角.x < 摄像机校正点 - 1.0f)
        {
            Camera.main.transform.position += Vector3.right * 摄像机校正速度 * Time.deltaTime;
            位置 = new Vector3(Camera.main.transform.position.x, 位置.y, 位置.z);
        }
    }
}
