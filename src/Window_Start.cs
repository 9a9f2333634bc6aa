/*
 * Drives the start screen: a carousel over the ten MissionName levels, whose lock state is read
 * from PlayerPrefs keys named after each level, plus sound, purchase and link buttons. Init picks
 * the starting level, and RefreshMission redraws the picture, title, colour and lock for the
 * current index.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase
{
    public Image m_MissionImage;
    public Image m_StartImage;
    public Image m_MissionTitleImage;
    public Image m_SoundBtnImage;
    public Text m_TitleText;
    public Text m_RestoreText;
    public Text m_RemoveText;
    public Text m_PriceText;
    public GameObject m_LockGo;
    public GameObject m_RemoveADGo;
    public Sprite[] m_MissionSprites;
    public Sprite[] m_SoundBtnSprites;
    public Color[] m_MissionTitleColors;
    public GameObject m_RestoreGo;

    
    private int m_index;//当前关卡下标
    private string[] m_names;//所有关卡名字

    public override void Init(WindowManager manager, WindowName name)
    {
        base.Init(manager, name);
        
        m_StartImage.DOFade(0, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        m_RestoreText.SetText(TextID.RestorePurchase);
        m_RemoveText.SetText(TextID.RemoveAd);
        m_names = Enum.GetNames(typeof(MissionName));
        // Starts from index 1 and keeps the last level whose flag is 1, so the highest unlocked
        // level is shown; with none, index 0 remains.
        for (int i = 1; i < m_names.Length; i++)
        {
            if (PlayerPrefs.GetInt(m_names[i]) == 1)
            {
                m_index = i;
            }
        }
        RefreshMission();
        if (AppConst.IsOpenSound)
        {
            m_SoundBtnImage.sprite = m_SoundBtnSprites[0];
        }
        else
        {
            m_SoundBtnImage.sprite = m_SoundBtnSprites[1];
        }
        m_RestoreGo.SetActive(false);//有效审查：暂时隐藏
    }

    private void RefreshMission()
    {
        m_MissionImage.sprite = m_MissionSprites[m_index];
        // Shows the one-based level number, e.g. index 4 gives LV 5.
        m_TitleText.text = string.Format("LV\n----\n{0}", m_index + 1);
        m_MissionTitleImage.color = m_MissionTitleColors[m_index];
        // GetInt returns 0 for a missing key, so a level that was never saved counts as locked.
        if (PlayerPrefs.GetInt(m_names[m_index]) == 0)
        {
            m_LockGo.SetActive(true);
        }
        else
        {
            m_LockGo.SetActive(false);
        }
    }

    /// <summary>
    /// 解锁新的关卡
    /// </summary>
    public void UnLockMission()
    {
        // Moves one level on, capped at index 9, the tenth level; it writes no unlock flag.
        m_index = Mathf.Clamp(m_index += 1, 0, 9);
        RefreshMission();
    }

    #region Button event
    public void Btn_MissionClick()
    {
        SoundManager.Instance.PlayButtonEffect();
        // Clicking a locked level only plays the button sound.
        if (PlayerPrefs.GetInt(m_names[m_index]) == 0)
            return;
        GameManager.Instance.StartMission((MissionName)m_index);
    }

    public void Btn_Next()
    {
        SoundManager.Instance.PlayButtonEffect();
        // Wraps around the ten levels: from 9, Next goes to 0.
        m_index = (m_index += 1) % 10;
        RefreshMission();
    }

    public void Btn_Pre()
    {
        SoundManager.Instance.PlayButtonEffect();
        // Adding 10 before the modulo keeps the result non-negative: from 0, (−1 + 10) % 10 = 9.
        m_index = ((m_index -= 1) + 10) % 10;
        RefreshMission();
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayButtonEffect();
        if (string.IsNullOrEmpty(AppConst.LikeUrl))
            return;
        Application.OpenURL(AppConst.LikeUrl);
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayButtonEffect();
        if (string.IsNullOrEmpty(AppConst.MoreGameUrl))
            return;
        Application.OpenURL(AppConst.MoreGameUrl);
    }

    public void Btn_BuyAd()
    {
        SoundManager.Instance.PlayButtonEffect();
        // The product id passed is the enum member's name.
        IAPManager.Instance.BuyProduct(ProductName.r9_remove_ad.ToString(), null, null);
    }

    public void Btn_RestorePurchase()
    {
        SoundManager.Instance.PlayButtonEffect();
        IAPManager.Instance.RestoreTransaction();
    }

    public void Btn_SoundClick()
    {
        SoundManager.Instance.PlayButtonEffect();
        if (AppConst.IsOpenSound)
        {
            AppConst.IsOpenSound = false;
            m_SoundBtnImage.sprite = m_SoundBtnSprites[1];
            SoundManager.Instance.Stop();
            // The stored flag is the reverse of the sound state: 1 when sound is off, 0 when it is
            // on.
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            AppConst.IsOpenSound = true;
            m_SoundBtnImage.sprite = m_SoundBtnSprites[0];
            SoundManager.Instance.Play();
            PlayerPrefs.SetInt("Sound", 0);
        }
    }

    /// <summary>
    /// 解锁全部关卡
    /// </summary>
    public void Btn_UnLockMission()
    {
        // Sets every level's flag, the first included, without redrawing the current level.
        string[] names = Enum.GetNames(typeof(MissionName));
        for (int i = 0; i < names.Length; i++)
        {
            PlayerPrefs.SetInt(names[i], 1);
        }
    }

    /// <summary>
    /// 重置关卡进度
    /// </summary>
    public void Btn_LockMission()
    {
        // Locks every level except the first, whose flag is left unchanged.
        for (int i = 1; i < m_names.Length; i++)
        {
            PlayerPrefs.SetInt(m_names[i], 0);
        }
    }
    #endregion
}
