using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music player widget. Its buttons drive the shared MusicController's next, previous and
/// play/pause controls, and its OnSongChange event rewrites the song text. isPause keeps the play
/// state locally so the button knows which icon to show.
/// </summary>
public class UIMusicController : MonoBehaviour
{
    [SerializeField] private Button btnNext;
    [SerializeField] private Button btnPrev;
    [SerializeField] private Button btnPlay;
    [SerializeField] private Image imgPlay;
    [SerializeField] private Sprite sprPlay;
    [SerializeField] private Sprite sprPause;
    [SerializeField] private Text txtSongInfor;
    private bool isPause;
    private MusicController musicController;
    public void Start()
    {
        btnNext.onClick.AddListener(GoNext);
        btnPrev.onClick.AddListener(GoPrev);
        btnPlay.onClick.AddListener(PlayPause);
        musicController = DataController.instance.musicController;
        // The handler is removed in OnDestroy so the music controller does not keep calling a
        // destroyed widget.
        DataController.instance.musicController.OnSongChange += LoadDataSong;
    }
    private void OnDestroy()
    {
        DataController.instance.musicController.OnSongChange -= LoadDataSong;
    }

    private void LoadDataSong(int index)
    {
        // The event index is a position in listSongDatas.
        SongData data = DataController.instance.dataInput.listSongDatas[index];
        txtSongInfor.text = string.Format("<size=30><color=white>{0}</color></size>\n" +
                                        "<size=22>{1}</size>",
                                        data.songName,
                                        data.singer);
    }
    private void GoNext()
    {
        musicController.NextTrack();
        // Skipping tracks is treated as resuming playback, so the pause icon is shown and isPause
        // is cleared.
        imgPlay.sprite = sprPause;
        isPause = false;
    }
    private void GoPrev()
    {
        musicController.PrevTrack();
        imgPlay.sprite = sprPause;
        isPause = false;
    }
    private void PlayPause()
    {
        if (isPause)
        {
            musicController.Play();
            imgPlay.sprite = sprPause;
        }
        else
        {
            musicController.Pause();
            imgPlay.sprite = sprPlay;
        }
        // The flag flips after the call, so true means the last press paused the music.
        isPause = !isPause;
    }
}
