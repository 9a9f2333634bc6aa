/*
 * Football panel for mission 8; its button shows the large football sprite through
 * UIRoot.OpenMETips.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地上的足球
/// </summary>
public class Panel8_FootBall  : PanelBase
{
    public Sprite m_FootBallBigSprite;

    public void Btn_LookFootBall()
    {
        UIRoot.Instance.OpenMETips(m_FootBallBigSprite);
    }
}
