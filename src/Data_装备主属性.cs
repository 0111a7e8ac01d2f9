/*
 * Holds only Data_主属性, the Data_单位主属性 this equipment belongs to.
 */
using UnityEngine;

/*
装备主属性，装备所装的单位
*/
public class Data_装备主属性 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;               // 装备的单位
}
