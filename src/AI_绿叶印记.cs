/*
 * Sets the owner's 装备_绿叶印记 flag at Start and clears it in OnDestroy, so the flag follows this
 * object's lifetime.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


public class AI_绿叶印记 : MonoBehaviour
{
    [Header("组件")]
    public Data_装备主属性 Data_主属性;

    void Start()
    {
        if (Data_主属性.Data_主属性 != null)
        {
            Data_主属性.Data_主属性.装备_绿叶印记 = true;
        }
    }

    void Update()
    {

    }
    public void OnDestroy()
    {
        if (Data_主属性.Data_主属性 != null)
        {
            Data_主属性.Data_主属性.装备_绿叶印记 = false;
        }
    }
}
