/*
 * Vending-machine panel for mission 9: using a selected "Coin" item disables the coin trigger,
 * uses up the coin and reveals the mission's machine text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可乐机
/// </summary>
public class Panel9_VendingMatchine : PanelBase
{
    public Image m_CoinTrigger;
    public Image m_CoinImage;
    public Text m_TipText;
    /// <summary>
    /// 放入金币
    /// </summary>
    public void Btn_InsertCoin()
    {
        if (m_Mission.m_Bag.IsSelect("Coin"))
        {
            m_CoinTrigger.raycastTarget = false;
            m_Mission.m_Bag.UseItem();
            
            (m_Mission as Mission9).m_VendingMatchineText.Visiable();
            // Each step starts in the previous tween's OnComplete: the coin appears, moves to two
            // fixed anchored positions for 0.5 seconds each, and only then the tip text shows.
            m_CoinImage.ShowImage().OnComplete(()=>
            {
                m_CoinImage.rectTransform.DOAnchorPos(new Vector2(141, -160), 0.5f).OnComplete(()=>
                {
                    m_CoinImage.rectTransform.DOAnchorPos(new Vector2(159, -168), 0.5f).OnComplete(()=>
                    {
                        m_TipText.ShowText();
                    });
                 }
               );
            });
        }
    }
}
