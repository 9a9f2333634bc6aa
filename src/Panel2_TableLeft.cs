/*
 * Left table close-up: each reveal is also shown on the scene's matching m_TableLeftImages entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel2_TableLeft : Panel2_TableBase
{
    public override void Btn_TableClick(int index)
    {
        base.Btn_TableClick(index);
        (m_Mission as Mission2).m_TableLeftImages[index].Visiable();
    }
}
