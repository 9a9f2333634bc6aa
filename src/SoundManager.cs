/*
 * Plays background music and one-shot effects on two AudioSources added at Init, using clips
 * loaded from Resources/Sounds. Clip 0 is the looping music, 1 the button sound and 2 the item
 * sound, so the folder needs at least three clips. Every play call checks AppConst.IsOpenSound,
 * while Stop pauses the music regardless.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioListener m_AL;
    public AudioSource m_ASBGM;
    public AudioSource m_ASEffect;
    public AudioClip[] m_ACs;

    public void Init()
    {
        Instance = this;
        m_AL = gameObject.AddComponent<AudioListener>();
        m_ASBGM = gameObject.AddComponent<AudioSource>();
        m_ASEffect = gameObject.AddComponent<AudioSource>();
        m_ACs = Resources.LoadAll<AudioClip>("Sounds/");
        m_ASBGM.clip = m_ACs[0];
        m_ASBGM.loop = true;

        // Both sources start silent; the music only starts when sound is enabled.
        m_ASEffect.playOnAwake = m_ASBGM.playOnAwake = false;


        if (!AppConst.IsOpenSound)
        {
            return;
        }
        m_ASBGM.Play();

    }

    //获得
    public void PlayGetItem()
    {
        if (!AppConst.IsOpenSound) return;
        m_ASEffect.PlayOneShot(m_ACs[2]);
    }
    //button
    public void PlayButtonEffect()
    {
        if (!AppConst.IsOpenSound) return;
        m_ASEffect.PlayOneShot(m_ACs[1]);
    }

    public void Stop()
    {
        m_ASBGM.Pause();
    }

    public void Play()
    {
        if (!AppConst.IsOpenSound) return;
        m_ASBGM.Play();
    }

}
