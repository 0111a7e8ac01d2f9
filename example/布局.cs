/*
 * Converts lawn rows and columns to world coordinates, maps world points to screen pixels for
 * simulated mouse input, and places unit clones on a row.
 */
using UnityEngine;

/*
布局：草坪的几何。5 行格子，每格 2×2，第 1 行在最上；植物在左，僵尸从右边来。
*/
public static class 布局
{
    public const int 行数 = 5;
    public const int 列数 = 9;

    /// <summary>
    /// Row 1 is at y = 8 and row 5 at y = 0; column 0 is at x = -9 and column 8 at x = 7.
    /// </summary>
    public static float 行Y(int 行) => 10 - 2 * 行;
    public static float 列X(int 列) => -9 + 2 * 列;
    public const float 割草机X = -11;
    public const float 僵尸出生X = 14;

    // 世界坐标在主摄像机里对应的屏幕坐标（鼠标指向那里）
    public static Vector3 屏幕(float x, float y)
    {
        Camera C = Camera.main;
        float h = C.orthographicSize, w = h * Screen.width / Screen.height;
        Vector3 c = C.transform.position;
        // A point at the camera's center maps to half the screen width and height; the view edges
        // map to 0 and the full size.
        return new Vector3(((x - c.x) / w + 1) / 2 * Screen.width, ((y - c.y) / h + 1) / 2 * Screen.height, 0);
    }

    // 放置单位：预制体的克隆放在行上，给出阵营与朝向（1 向右，-1 向左）
    public static Data_单位主属性 放置(string 名字, int 行, float x, int 阵营, float 方向)
    {
        GameObject 物体 = Object.Instantiate(预制体.取(名字), new Vector3(x, 行Y(行), 0), Quaternion.identity);
        Data_单位主属性 主属性 = 物体.GetComponent<Data_单位主属性>();
        // Row and direction are set on the clone right after Instantiate, before its Start reads
        // 判断_行.
        主属性.判断_行 = 行;
        主属性.判断_阵营 = 阵营;
        主属性.移动_当前方向 = 方向;
        主属性.移动_前进方向 = 方向;
        return 主属性;
    }
}
