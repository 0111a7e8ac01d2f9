/*
 * Sets the 装备_坚果壳 flag on the referenced owner at Start and clears it in OnDestroy, so the flag
 * lasts only as long as this object exists.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class AI_坚果壳 : MonoBehaviour
{
    [Header("组件")]
    public Data_装备主属性 Data_主属性;

    void Start()
    {
        if(Data_主属性.Data_主属性 != null)
        {
            Data_主属性.Data_主属性.装备_坚果壳 = true;
        }
        
    }

    void Update()
    {
        
    }
    public void OnDestroy()
    {
        if (Data_主属性.Data_主属性 != null)
        {
            Data_主属性.Data_主属性.装备_坚果壳 = false;
        }
    }
}
