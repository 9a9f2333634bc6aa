/*
 * Close-up of the mission 9 box: its button opens the lock sub-level with this object as the
 * argument, so ME9BoxLock can change these images and the panel; the coin button adds a "Coin"
 * item to the bag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打开盒子
/// </summary>
public class ME9Box : MissionExtendsBase
{
    public Image m_BoxOpenImage;
    public Image m_BoxCloseImage;
    public Image m_LockOpenImage;
    public Image m_CoinImage;
    public Sprite m_CoinSprite;
    public GameObject m_MEBoxLockGo;
    [HideInInspector]
    public Panel9_Box m_panel;

    public override void Init(UnityEngine.Object o)
    {
        m_panel = (o as Panel9_Box);
    }

    public void Btn_OpenBox()
    {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEBoxLockGo, this);
    }

    public void Btn_GetCoin()
    {
        m_panel.m_Mission.m_Bag.GetItem(new ItemInfo("Coin", m_CoinSprite));
        m_CoinImage.HideImage(false);
    }
}
