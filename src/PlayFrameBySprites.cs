using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 序列帧动画：按固定间隔切换同物体上Image的Sprite。
/// Starts from the first frame whenever the object is enabled or Play is called.
/// </summary>
public class PlayFrameBySprites : MonoBehaviour
{
    /// <summary>
    /// 序列帧
    /// </summary>
    public Sprite[] m_Sprites;
    /// <summary>
    /// 每帧间隔（秒）
    /// </summary>
    public float m_Interval = 0.05f;
    /// <summary>
    /// 到达最后一帧后的切换状态
    /// </summary>
    public PlayFrameType m_PlayType = PlayFrameType.None;
    /// <summary>
    /// 播放结束后（None停在最后一帧，PingPong回到第一帧）
    /// </summary>
    public PlayFrameEndType m_EndType = PlayFrameEndType.None;

    private Image m_Image;
    private int m_Index;//当前帧
    private int m_Step = 1;//1正向，-1反向
    private float m_Timer;
    private bool m_IsPlaying;

    private void OnEnable()
    {
        Play();
    }

    /// <summary>
    /// 从第一帧开始播放
    /// </summary>
    public void Play()
    {
        if (m_Image == null) { m_Image = GetComponent<Image>(); }
        m_Index = 0;
        m_Step = 1;
        m_Timer = 0f;
        m_IsPlaying = m_Sprites != null && m_Sprites.Length > 0;
        if (m_IsPlaying) { m_Image.sprite = m_Sprites[0]; }
    }

    private void Update()
    {
        if (!m_IsPlaying) return;
        m_Timer += Time.deltaTime;
        if (m_Timer < m_Interval) return;
        // At most one frame per Update; any time left over carries into the next frame.
        m_Timer -= m_Interval;
        NextFrame();
    }

    /// <summary>
    /// The current frame's time is up: show the next one, or turn or end at either end.
    /// </summary>
    private void NextFrame()
    {
        int next = m_Index + m_Step;
        if (next < 0 || next >= m_Sprites.Length)
        {
            if (m_Step > 0 && m_PlayType == PlayFrameType.Repeat)
            {
                next = 0;
            }
            else if (m_Step > 0 && m_PlayType == PlayFrameType.PingPong && m_Sprites.Length > 1)
            {
                m_Step = -1;
                next = m_Index - 1;
            }
            else
            {
                // None at the last frame, or PingPong back at the first.
                End();
                return;
            }
        }
        m_Index = next;
        m_Image.sprite = m_Sprites[m_Index];
    }

    private void End()
    {
        m_IsPlaying = false;
        switch (m_EndType)
        {
            case PlayFrameEndType.Disable:
                gameObject.SetActive(false);
                break;
            case PlayFrameEndType.Destroy:
                Destroy(gameObject);
                break;
        }
    }
}
