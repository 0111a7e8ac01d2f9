/*
 * Builds the AI_插花 prefab through the shared equipment builder.
 */
using UnityEngine;

public static partial class 预制体
{
    static GameObject 建造_AI_插花() => 装备<AI_插花>("AI_插花");
}
