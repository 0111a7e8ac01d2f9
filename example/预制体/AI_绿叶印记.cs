/*
 * Builds the AI_绿叶印记 prefab through the shared equipment builder.
 */
using UnityEngine;

public static partial class 预制体
{
    static GameObject 建造_AI_绿叶印记() => 装备<AI_绿叶印记>("AI_绿叶印记");
}
