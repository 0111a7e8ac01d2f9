using UnityEngine;

/*
灰烬动画主属性，灰烬/电击死亡
*/
public class Data_灰烬动画主属性 : MonoBehaviour
{
    [Header("属性")]
    public float 属性_落地Y;                        // 落地Y
}
