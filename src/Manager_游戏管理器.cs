/*
 * Keeps the global state other scripts reach through the static GetManager: the game speed
 * multiplier, the day flag and six unit lists picked by the numbers 1 to 6. Awake registers the
 * instance and caps the frame rate at 60. The get, add and remove methods map a number to its
 * list; any other number returns null or does nothing.
 */
using System.Collections.Generic;

using UnityEngine;

/*
游戏管理器，全局变量与函数的存储
*/
public class Manager_游戏管理器 : MonoBehaviour
{
    // 获取数据
    [Header("初始化单例")]
    public static Manager_游戏管理器 GetManager;

    // 单位集
    [Header("单位集")]
    public List<Data_单位主属性> Obj总单位集 = new List<Data_单位主属性>();
    public List<Data_单位主属性> Obj单位集1 = new List<Data_单位主属性>();     // 敌对方
    public List<Data_单位主属性> Obj单位集2 = new List<Data_单位主属性>();     // 防御方
    public List<Data_单位主属性> Obj单位集3 = new List<Data_单位主属性>();     // 中立
    public List<Data_单位主属性> Obj单位集4 = new List<Data_单位主属性>();     // 矿山
    public List<Data_单位主属性> Obj单位集5 = new List<Data_单位主属性>();     // 友方
    public List<Data_单位主属性> Obj单位集6 = new List<Data_单位主属性>();     // 友方防御

    // 检测单位
    [Header("检测单位")]
    public float 检测单位_时间点;                     // 检测单位间隔计时
    public float 检测单位_时间上限 = 1.0f;            // 检测单位间隔计时上限
    public float 检测单位_时间间隔 = 0.01f;           // 检测单位间隔时间
    public float 检测单位_检测间隔 = 1f;              // 检测单位范围

    // 游戏属性
    [Header("游戏属性")]
    public float 游戏属性_游戏速度 = 1f;
    public bool 游戏属性_白天 = true;

    /*
    生命周期函数
    */

    void Awake()
    {
        GetManager = this;                      // 设置管理器
        Application.targetFrameRate = 60;       // 设置帧率
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /*
    方法
    */

    //单位集方法
    public List<Data_单位主属性> 单位集_获取(int i)
    {
        // Callers must handle null, which is returned for any number outside 1 to 6.
        switch (i)
        {
            case 1: return Obj单位集1;
            case 2: return Obj单位集2;
            case 3: return Obj单位集3;
            case 4: return Obj单位集4;
            case 5: return Obj单位集5;
            case 6: return Obj单位集6;
            default: return null;
        }
    }
    public void 单位集_添加(int i, Data_单位主属性 单位)
    {
        switch (i)
        {
            // Add does not check for duplicates. A unit added twice is listed twice, and one
            // 单位集_删除 removes only one copy.
            case 1: Obj单位集1.Add(单位); break;
            case 2: Obj单位集2.Add(单位); break;
            case 3: Obj单位集3.Add(单位); break;
            case 4: Obj单位集4.Add(单位); break;
            case 5: Obj单位集5.Add(单位); break;
            case 6: Obj单位集6.Add(单位); break;
            default: break;
        }
    }
    public void 单位集_删除(int i, Data_单位主属性 单位)
    {
        switch (i)
        {
            // Removing a unit that is not in the list changes nothing. None of these methods touch
            // Obj总单位集.
            case 1: Obj单位集1.Remove(单位); break;
            case 2: Obj单位集2.Remove(单位); break;
            case 3: Obj单位集3.Remove(单位); break;
            case 4: Obj单位集4.Remove(单位); break;
            case 5: Obj单位集5.Remove(单位); break;
            case 6: Obj单位集6.Remove(单位); break;
            default: break;
        }
    }
}
