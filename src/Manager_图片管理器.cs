/*
 * Holds five card frame sprites assigned in the Inspector.
 */
using UnityEngine;

public class Manager_图片管理器 : MonoBehaviour
{
    // 卡牌框
    [Header("卡牌框")]
    public Sprite 卡牌框_初始;
    public Sprite 卡牌框_植物;
    public Sprite 卡牌框_升级;
    public Sprite 卡牌框_技能;
    public Sprite 卡牌框_装备;
}
