/*
 * Controls the tips window: it lists a mission's tip images in a scrolling content area and
 * switches between the free-tip, selection and purchase sub-panels. Open resets the scroll and
 * shows the stored tip count. Close destroys the listed images and hides every sub-panel, so the
 * next opening starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Tips : WindowBase
{
    public Text m_FreeTipText;
    public Text m_FreeTipText2;
    public Text m_FullTipText;
    public Text m_TipCountText;
    public Text m_TipCountText2;
    public Text m_2TipsText;
    public Text m_5TipsText;
    public Text m_8TipsText;

    public Text m_2TipsPriceText;
    public Text m_5TipsPriceText;
    public Text m_8TipsPriceText;

    public Transform m_ContentTrans;
    public GameObject m_TipsGo;
    public GameObject m_BuyGo;
    public GameObject m_SelectionGo;
    public GameObject m_TipPrefab;
    public GameObject m_FreeTipGo;//提示道具选择面板

    public override void Init(WindowManager manager, WindowName name)
    {
        base.Init(manager, name);
        m_2TipsText.SetText(TextID.PurchaseTips2);
        m_5TipsText.SetText(TextID.PurchaseTips5);
        m_8TipsText.SetText(TextID.PurchaseTips8);

        m_FreeTipText.SetText(TextID.FreeTip);
        m_FullTipText.SetText(TextID.FullTip);

        m_FreeTipText2.SetText(TextID.FreeTip);
        RefreshPrice();
    }

    public override void Open()
    {
        base.Open();
        // Scrolls the content back to the top and shows the PlayerPrefs tip count in both count
        // labels; the count is 0 when it was never stored.
        m_ContentTrans.localPosition = new Vector2(m_ContentTrans.localPosition.x, 0);
        m_TipCountText2.text = m_TipCountText.text = PlayerPrefs.GetInt(AppConst.TipCount).ToString();
    }

    public void RefreshPrice()
    {
        // Prices are looked up by the enum member's name, e.g. r9_5_tips.
        m_2TipsPriceText.text = IAPManager.Instance.GetProdectPrice(ProductName.r9_2_tips.ToString());
        m_5TipsPriceText.text = IAPManager.Instance.GetProdectPrice(ProductName.r9_5_tips.ToString());
        m_8TipsPriceText.text = IAPManager.Instance.GetProdectPrice(ProductName.r9_8_tips.ToString());
    }

    public void OpenFreePanel()
    {
        m_FreeTipGo.SetActive(true);
    }

    public void OpenSelectionPanel()
    {
        m_SelectionGo.SetActive(true);

    }

    /// <summary>
    /// 打开免费提示界面
    /// </summary>
    /// <param name="mission">关卡</param>
    public void OpenFreeTip(MissionBase mission)
    {
        // Only the first tip sprite is shown, so the mission needs at least one.
        AddTip(mission.m_TipSprites[0]);
        m_TipsGo.SetActive(true);
    }

    /// <summary>
    /// 打开完整线索界面
    /// </summary>
    /// <param name="mission">关卡</param>
    public void OpenFullTip(MissionBase mission)
    {
        for (int i = 0; i < mission.m_TipSprites.Length; i++)
        {
            AddTip(mission.m_TipSprites[i]);
        }
        m_TipsGo.SetActive(true);
    }

    /// <summary>
    /// 子物体添加为主按钮，显示线索
    /// </summary>
    /// <param name="sprite"></param>
    private void AddTip(Sprite sprite)
    {
        Transform trans = Instantiate(m_TipPrefab).transform;
        trans.SetParent(m_ContentTrans, false);
        trans.GetComponent<Image>().sprite = sprite;//显示线索，在此
        // Keeps the tip's proportions: a 400 × 200 texture rect gives an aspect ratio of 2.
        trans.GetComponent<AspectRatioFitter>().aspectRatio = sprite.textureRect.width / sprite.textureRect.height;
    }

    #region Button event
    public void Btn_OpenBuy()
    {
        SoundManager.Instance.PlayButtonEffect();
        m_FreeTipGo.SetActive(false);
        m_BuyGo.SetActive(true);
    }
    public void Btn_BuyProduct(int num)
    {
        SoundManager.Instance.PlayButtonEffect();

        // num is cast to ProductName, so a button must pass 0, 2, 5 or 8; e.g. 5 requests
        // r9_5_tips. The callback given to BuyProduct closes this window.
        IAPManager.Instance.BuyProduct(((ProductName)num).ToString(), (id) => { Btn_CloseWindow(); });
    }

    public void Btn_FreeTip()
    {
        SoundManager.Instance.PlayButtonEffect();
        Btn_CloseWindow();
        UIRoot.Instance.SelectFreeTip();
    }

    public void Btn_FullTip()
    {
        SoundManager.Instance.PlayButtonEffect();
        // With no tips left, the selection panel gives way to the purchase panel; otherwise use is
        // confirmed through UIRoot and the window closes.
        if (PlayerPrefs.GetInt(AppConst.TipCount) <= 0)
        {
            m_SelectionGo.SetActive(false);
            m_BuyGo.SetActive(true);
        }
        else
        {
            UIRoot.Instance.ShowTipUseConfirm();
            Btn_CloseWindow();
        }
    }
    #endregion

    public override void Close()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is reached by index.
        for (int i = 0; i < m_ContentTrans.childCount; i++)
        {
            Destroy(m_ContentTrans.GetChild(i).gameObject);
        }
        m_TipsGo.SetActive(false);
        m_BuyGo.SetActive(false);
        m_SelectionGo.SetActive(false);
        m_FreeTipGo.SetActive(false);
        base.Close();
    }
}
