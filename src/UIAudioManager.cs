/*
 * Owns UI audio: three sources for select, submit and cancel, one shared source reached statically
 * so any script can play a one-off clip, and two UILevels bars that drive the music and sound
 * mixer volumes. Awake loads the saved levels into the bars and hooks their step events so each
 * change updates the mixer and the saved value. Start then pushes the loaded levels to the mixers.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class UIAudioManager : MonoBehaviour
{
    [Header("Audio Mixers")]
    [SerializeField]
    private AudioMixer soundMixer;
    [SerializeField]
    private AudioMixer musicMixer;
    [Header("Audio Clips")]
    public AudioSource submitSource;
    public AudioSource selectSource;
    public AudioSource cancelSource;
    [SerializeField]
    private AudioSource soundSource;
    /// <summary>
    /// Static copy of soundSource, set in Awake, so PlaySound depends on a manager having woken;
    /// with several managers the last to wake wins.
    /// </summary>
    private static AudioSource SoundSource;

    [Header("Volume")]
    [SerializeField]
    private UILevels soundLevel;
    [SerializeField]
    private UILevels musicLevel;
    [SerializeField, Range(-80, 0)]
    private float minVol = -80;

    private void Awake()
    {
        UIAudioManager.SoundSource = soundSource;
        // The saved level defaults to 5 on first run, and SetLevel ignores a saved value outside
        // the bar's min..max.
        musicLevel.SetLevel(PlayerPrefs.GetInt("Music Vol", 5));
        soundLevel.SetLevel(PlayerPrefs.GetInt("Sound Vol", 5));
        // Both steps, wraps included, set the mixer and save the new level.
        musicLevel.OnIncrease.AddListener(() => { SetVol(musicMixer, musicLevel, "Music Vol"); });
        soundLevel.OnIncrease.AddListener(() => { SetVol(soundMixer, soundLevel, "Sound Vol"); });
        musicLevel.OnDecrease.AddListener(() => { SetVol(musicMixer, musicLevel, "Music Vol"); });
        soundLevel.OnDecrease.AddListener(() => { SetVol(soundMixer, soundLevel, "Sound Vol"); });
    }

    private void Start()
    {
        // Awake only loads levels into the bars; the mixers receive them here, which also writes
        // the levels back to PlayerPrefs.
        SetVol(musicMixer, musicLevel, "Music Vol");
        SetVol(soundMixer, soundLevel, "Sound Vol");
    }

    public void PlaySubmit()
    {
        submitSource.Play();
    }

    public void PlaySelect()
    {
        selectSource.Play();
    }

    public void PlayCancel()
    {
        cancelSource.Play();
    }

    public static void PlaySound(AudioClip clip)
    {
        PlayAudio(clip);
    }

    private static void PlayAudio(AudioClip targetClip)
    {
        SoundSource.clip = targetClip;
        SoundSource.Play();
    }

    private void SetVol(AudioMixer targetMixer, UILevels targetLevel, string targetParameter)
    {
        // Linear map from level to decibels: with minVol -80 and maxLevel 10, level 5 gives -80 +
        // 8 * 5 = -40 dB and level 10 gives 0 dB.
        float vol = minVol + Mathf.Abs(minVol) / targetLevel.maxLevel * targetLevel.currentValue;
        // Level 0 forces -80 dB whatever minVol is, so a raised minVol such as -40 still mutes at
        // zero.
        if (targetLevel.currentValue == 0)
        {
            vol = -80; // Muted
        }
        targetMixer.SetFloat(targetParameter, vol);
        // The mixer parameter name doubles as the PlayerPrefs key, matching the keys read in
        // Awake.
        PlayerPrefs.SetInt(targetParameter, targetLevel.currentValue);
    }
}
