/*
 * Each frame, follows the mouse at z 0 and shows 图像_格子瞄准器 on a 地图格子-tagged collider under it;
 * otherwise the image is hidden.
 */
using UnityEngine;

/*
瞄准器（MZ_瞄准器_黄油大炮）
*/
public class Data_瞄准器 : MonoBehaviour
{
    [Header("图像")]
    public Renderer 图像_格子瞄准器;                  // 格子瞄准器图像

    /*
    生命周期
    */

    // 跟随鼠标；格子瞄准器放在鼠标下的格子上，只在格子上显示
    void Update()
    {
        Vector3 Mpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Mpos.z = 0;
        transform.position = Mpos;

        图像_格子瞄准器.enabled = false;
        Collider2D[] allcolider = Physics2D.OverlapPointAll(Mpos);
        for (int i = 0; i < allcolider.Length; i++)
        {
            // With several tagged colliders under the point, the last one returned wins.
            if (allcolider[i].gameObject.tag == "地图格子")
            {
                图像_格子瞄准器.transform.position = allcolider[i].transform.position;
                图像_格子瞄准器.enabled = true;
            }
        }
    }
}
