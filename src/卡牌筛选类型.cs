/*
卡牌筛选类型
*/
public enum 卡牌筛选类型
{
}
