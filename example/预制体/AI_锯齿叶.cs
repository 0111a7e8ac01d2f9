/*
 * Builds the AI_锯齿叶 prefab through the shared equipment builder.
 */
using UnityEngine;

public static partial class 预制体
{
    static GameObject 建造_AI_锯齿叶() => 装备<AI_锯齿叶>("AI_锯齿叶");
}
