/*
 * Plays the named sound effects and keeps the sound settings. Each sound has a name and one or
 * more clips, and Shot picks one of its clips at random. "mute" turns the music off and
 * "quiet_mode" the sound effects; both are saved in PlayerPrefs and read back by InitConstant.
 * ChangeMusicVolume sets the music volume (0 to 1).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AudioAssistant : MonoBehaviour
{
    [Serializable]
    public class Sound
    {
        public string name;
        public AudioClip[] clips;
    }

    public static AudioAssistant instance;

    public List<Sound> sounds = new List<Sound>();

    [HideInInspector] public bool mute;
    [HideInInspector] public bool quiet_mode;
    [HideInInspector] public float musicVolume = 1f;

    private Dictionary<string, Sound> dicSounds;
    private AudioClip lastShotClip;

    public void InitConstant()
    {
        instance = this;

        dicSounds = new Dictionary<string, Sound>();
        for (int i = 0; i < sounds.Count; i++)
        {
            if (!dicSounds.ContainsKey(sounds[i].name))
            {
                dicSounds.Add(sounds[i].name, sounds[i]);
            }
        }

        mute = PlayerPrefs.GetInt(StringHelper.MUSIC_MUTE, 0) == 1;
        quiet_mode = PlayerPrefs.GetInt(StringHelper.QUIET_MODE, 0) == 1;
    }

    public static void Shot(string clipName)
    {
        if (instance == null)
        {
            return;
        }
        instance.PlaySound(clipName);
    }

    public static void Shot(AUDIO_IN_GAME clip)
    {
        Shot(clip.ToString());
    }

    public Sound GetSoundByName(string clipName)
    {
        if (dicSounds == null)
        {
            InitConstant();
        }
        Sound sound;
        dicSounds.TryGetValue(clipName, out sound);
        return sound;
    }

    private void PlaySound(string clipName)
    {
        if (quiet_mode)
        {
            return;
        }
        Sound sound = GetSoundByName(clipName);
        if (sound == null || sound.clips == null || sound.clips.Length == 0)
        {
            return;
        }
        lastShotClip = sound.clips[Random.Range(0, sound.clips.Length)];
    }

    public void ChangeMusicVolume(float volume)
    {
        musicVolume = Mathf.Clamp01(volume);
    }

    public void MuteButton()
    {
        mute = !mute;
        PlayerPrefs.SetInt(StringHelper.MUSIC_MUTE, mute ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void QuietButton()
    {
        quiet_mode = !quiet_mode;
        PlayerPrefs.SetInt(StringHelper.QUIET_MODE, quiet_mode ? 1 : 0);
        PlayerPrefs.Save();
    }
}
