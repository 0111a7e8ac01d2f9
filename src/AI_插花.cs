/*
 * Sets the owner's 标签_花朵 flag at Start and clears it in OnDestroy, so the tag exists only while
 * this object is alive.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class AI_插花 : MonoBehaviour
{
    [Header("组件")]
    public Data_装备主属性 Data_主属性;

    void Start()
    {
        if (Data_主属性.Data_主属性 != null)
        {
            Data_主属性.Data_主属性.标签_花朵 = true;
        }
    }

    void Update()
    {

    }
    public void OnDestroy()
    {
        if (Data_主属性.Data_主属性 != null)
        {
            Data_主属性.Data_主属性.标签_花朵 = false;
        }
    }
}
