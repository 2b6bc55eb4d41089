/*
 * Plays named voice clips and effects through one scene instance reached by static methods. Awake
 * maps fixed labels and the NameManager presenter, house and ghost names to the assigned
 * AudioSources. PlaySound stops the voices it started earlier before playing a new one, while
 * PlayNoInterrupt layers a clip without stopping or tracking anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource m_Intro;
    public AudioSource m_Presenter;
    public AudioSource m_House1;
    public AudioSource m_House2;
    public AudioSource m_House3;
    public AudioSource m_House4;
    public AudioSource m_House5;
    public AudioSource m_Ghost1;
    public AudioSource m_Ghost2;
    public AudioSource m_Ghost3;
    public AudioSource m_Ghost4;
    public AudioSource m_Ghost5;
    public AudioSource m_GoodResult;
    public AudioSource m_AverageResult;
    public AudioSource m_BadResult;
    public AudioSource m_Applause;
    public AudioSource m_LaughTrack;
    public AudioSource m_Music;
    /// <summary>
    /// Music is not in this map, so it can only be started through PlayMusic.
    /// </summary>
    private Dictionary<string, AudioSource> m_SoundList = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Only sources started by PlaySound are tracked, so StopVoices never halts clips from
    /// PlayNoInterrupt or the music.
    /// </summary>
    private List<AudioSource> m_PlayingSounds = new List<AudioSource>();
    /// <summary>
    /// The static methods go through this field, so Awake must have run before any of them is
    /// called.
    /// </summary>
    private static SoundManager m_Instance = null;

    private void Awake() {
        m_Instance = this;
        m_SoundList.Add("Intro", m_Intro);
        // Dictionary.Add throws on a repeated key, so the NameManager names must differ from each
        // other and from the fixed labels.
        m_SoundList.Add(NameManager.m_szPresenter, m_Presenter);
        m_SoundList.Add(NameManager.m_aHouse[0], m_House1);
        m_SoundList.Add(NameManager.m_aHouse[1], m_House2);
        m_SoundList.Add(NameManager.m_aHouse[2], m_House3);
        m_SoundList.Add(NameManager.m_aHouse[3], m_House4);
        m_SoundList.Add(NameManager.m_aHouse[4], m_House5);
        m_SoundList.Add(NameManager.m_aGhost[0], m_Ghost1);
        m_SoundList.Add(NameManager.m_aGhost[1], m_Ghost2);
        m_SoundList.Add(NameManager.m_aGhost[2], m_Ghost3);
        m_SoundList.Add(NameManager.m_aGhost[3], m_Ghost4);
        m_SoundList.Add(NameManager.m_aGhost[4], m_Ghost5);
        m_SoundList.Add("GoodResult", m_GoodResult);
        m_SoundList.Add("AverageResult", m_AverageResult);
        m_SoundList.Add("BadResult", m_BadResult);
        m_SoundList.Add("Applause", m_Applause);
        m_SoundList.Add("LaughTrack", m_LaughTrack);
    }

    private void StopVoices() {
        foreach (AudioSource audioSource in m_PlayingSounds) {
            audioSource.Stop();
        }

        m_PlayingSounds.Clear();
    }

    private void PlaySoundInternal(string szName) {
        // Unknown names and a clip that is already playing are ignored, so repeating a name
        // neither restarts it nor cuts other voices.
        if (m_SoundList.ContainsKey(szName) && !m_SoundList[szName].isPlaying) {
            StopVoices();
            m_SoundList[szName].Play();
            m_PlayingSounds.Add(m_SoundList[szName]);
        }
    }

    public static void PlaySound(string szName) {
        m_Instance.PlaySoundInternal(szName);
    }

    public void PlayNoInterruptInternal(string szName) {
        if (m_SoundList.ContainsKey(szName) && !m_SoundList[szName].isPlaying) {
            m_SoundList[szName].Play();
        }
    }

    public static void PlayNoInterrupt(string szName) {
        m_Instance.PlayNoInterruptInternal(szName);
    }

    /// <summary>
    /// AudioSource.Play restarts the clip if the music is already playing.
    /// </summary>
    public static void PlayMusic() {
        m_Instance.m_Music.Play();
    }
}
