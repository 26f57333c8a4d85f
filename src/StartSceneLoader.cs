/*
 * Initialises the shared Context, then loads the main menu scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartSceneLoader : MonoBehaviour
{
	void Start ()
	{
        Context.Init();
	    SceneManager.LoadSceneAsync("00 MainMenu");
	}
}
