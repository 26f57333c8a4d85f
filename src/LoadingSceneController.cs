/*
 * Shows a loading background, waits at least minTimeWait seconds, then loads the "01 GamePlay"
 * scene asynchronously. When loading is done it hides the background and plays two start sounds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneController : MonoBehaviour
{
    [SerializeField] private GameObject imgBackGround;
    [SerializeField] private Canvas canvasLoading;

    private AsyncOperation asyncOperation;
    public float minTimeWait = 4f;
    public void StartOpenLoading()
    {
        // Only fills the canvas camera when none is set.
        if (canvasLoading.worldCamera == null)
            canvasLoading.worldCamera = Camera.main;
        StartCoroutine(IStartLoading());
    }
    private IEnumerator IStartLoading()
    {
        imgBackGround.SetActive(true);
        // deltaTime is captured once, and the loop counts down in steps of that size. Example:
        // 0.02 with the default 4 seconds gives 200 steps.
        float deltaTime = Time.deltaTime;
        float minTime = minTimeWait;
        while (minTime > 0)
        {
            minTime -= deltaTime;
            yield return Yielders.Get(deltaTime);
        }
        asyncOperation = SceneManager.LoadSceneAsync("01 GamePlay");
        yield return new WaitUntil(() => asyncOperation.isDone);
        imgBackGround.SetActive(false);
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_voice_start);
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_start_loading_done);
    }
}
