using UnityEngine;

/*
UI卡牌
*/
public class Data_UI_卡牌 : MonoBehaviour
{
    [Header("属性")]
    public string 属性_单位名字;                     // 单位名字
    public bool 属性_携带卡牌框;                     // 在携带卡牌框中
    public bool 属性_战斗卡牌框;                     // 在战斗卡牌框中
}
