/*
 * Builds equipment prefabs with their data and script. 装上 clones each named piece at the unit's
 * position, links it to that unit and parents it there.
 */
using UnityEngine;

public static partial class 预制体
{
    // 装备：根物体带 Data_装备主属性与装备脚本；装上时指向所装的单位，并挂在单位下随单位移除
    static GameObject 装备<T>(string 名字) where T : MonoBehaviour
    {
        GameObject 根 = Engine.NewPrefab(名字);
        根.AddComponent<Data_装备主属性>();
        脚本<T>(根);
        return 根;
    }

    // 场景用：给放好的单位装上装备
    public static void 装上(Data_单位主属性 单位, params string[] 装备名)
    {
        foreach (string 名字 in 装备名)
        {
            GameObject 装备 = Object.Instantiate(取(名字), 单位.transform.position, Quaternion.identity);
            装备.GetComponent<Data_装备主属性>().Data_主属性 = 单位;
            // Passing true keeps the clone at its spawn position while it becomes the unit's
            // child.
            装备.transform.SetParent(单位.transform, true);
        }
    }
}
