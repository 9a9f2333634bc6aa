/*
 * Shows one mission entry. Init displays the stored name and sprite, then Refresh checks a saved
 * integer keyed by the mission name to toggle the lock overlay and whether the image takes clicks.
 * Clicking starts that mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfo {
	public MissionName m_MissionName;
	public Sprite m_MissionSprite;
	
	public MissionInfo(MissionName missionname, Sprite sprite) {
		m_MissionName = missionname;
		m_MissionSprite = sprite;
	}
}

public class MissionItem : MonoBehaviour {
	public Image m_MissionImage;
	public Text m_Text;

	public GameObject m_LockedGo;
	

	public MissionInfo m_Info { get; private set; }

	public void Init( MissionInfo info ) {
		m_Info = info;
		m_MissionImage.sprite = info.m_MissionSprite;
		m_LockedGo.SetActive (false);
		m_Text.text = info.m_MissionName.ToString();
		
		Refresh();
	}
	
	public void Refresh(){

		// An unsaved key reads as 0, so the mission counts as locked until a nonzero value is
		// stored under its name.
		bool isLock = PlayerPrefs.GetInt(m_Info.m_MissionName.ToString(),0) == 0;
		m_LockedGo.SetActive( isLock );
		m_MissionImage.raycastTarget = !isLock;
	}
	
	/// <summary>
	/// 隐藏（透明），之后ShowImage / ShowText可以再显示出来
	/// </summary>
	public void Hide(){
		m_MissionImage.InVisiable();
		m_Text.InVisiable();
	}
	
	public void Btn_ItemClick(){
		SoundManager.Instance.PlayButtonEffect();
		GameManager.Instance.StartMission(m_Info.m_MissionName);
	}
	
}
