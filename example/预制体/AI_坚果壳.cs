/*
 * Builds the AI_坚果壳 prefab through the shared equipment builder.
 */
using UnityEngine;

public static partial class 预制体
{
    static GameObject 建造_AI_坚果壳() => 装备<AI_坚果壳>("AI_坚果壳");
}
