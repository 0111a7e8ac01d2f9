using UnityEngine;

/*
瞄准器（MZ_瞄准器_黄油大炮）
*/
public class Data_瞄准器 : MonoBehaviour
{
    [Header("图像")]
    public Renderer 图像_格子瞄准器;                  // 格子瞄准器图像
}
