/*
 * The background-music player. The playlist is DataInputController.listSongDatas, with the clip
 * of each song at the same index in songClips. A song that ends moves on to the next one, and
 * OnSongChange reports the index of every new song. During a boss fight the boss track loops in
 * place of the playlist; when the fight ends the song that was playing goes on where it stopped.
 * Playback time runs on unscaled time, so slow motion and pauses of the game don't stretch it.
 */
using System;
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioClip[] songClips;
    public AudioClip bossFightClip;

    public Action<int> OnSongChange;

    private int countSong;
    private int currentIndex;
    private float timePlaying;
    private float timePlayingBeforeBoss;
    private bool isPlaying;
    private bool isBossFight;

    public void Init()
    {
        SongData[] listSong = DataController.instance.dataInput.listSongDatas;
        countSong = listSong == null ? 0 : listSong.Length;
        currentIndex = 0;
        timePlaying = 0;
        isBossFight = false;
        isPlaying = countSong > 0;
        if (isPlaying)
        {
            ChangeSong(0);
        }
    }

    public void UpdateFrame()
    {
        if (!isPlaying)
        {
            return;
        }

        timePlaying += Time.unscaledDeltaTime;

        AudioClip clip = GetCurrentClip();
        if (clip == null || clip.length <= 0 || timePlaying < clip.length)
        {
            return;
        }

        if (isBossFight)
        {
            timePlaying -= clip.length;
        }
        else
        {
            NextTrack();
        }
    }

    public void NextTrack()
    {
        if (countSong == 0)
        {
            return;
        }
        ChangeSong((currentIndex + 1) % countSong);
    }

    public void PrevTrack()
    {
        if (countSong == 0)
        {
            return;
        }
        ChangeSong((currentIndex - 1 + countSong) % countSong);
    }

    public void Play()
    {
        isPlaying = countSong > 0 || isBossFight;
    }

    public void Pause()
    {
        isPlaying = false;
    }

    public void StartBossFight()
    {
        if (isBossFight)
        {
            return;
        }
        isBossFight = true;
        timePlayingBeforeBoss = timePlaying;
        timePlaying = 0;
        isPlaying = true;
    }

    public void EndBossFight()
    {
        if (!isBossFight)
        {
            return;
        }
        isBossFight = false;
        timePlaying = timePlayingBeforeBoss;
        isPlaying = countSong > 0;
    }

    private void ChangeSong(int index)
    {
        currentIndex = index;
        timePlaying = 0;
        isBossFight = false;
        isPlaying = true;
        if (OnSongChange != null)
        {
            OnSongChange(currentIndex);
        }
    }

    private AudioClip GetCurrentClip()
    {
        if (isBossFight)
        {
            return bossFightClip;
        }
        if (songClips == null || currentIndex >= songClips.Length)
        {
            return null;
        }
        return songClips[currentIndex];
    }
}
