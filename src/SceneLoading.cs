/*
 * On start, loads the scene for the current match's level in the background and copies the load
 * progress to the loading bar once per frame until loading is done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour
{
    public Image loadingBar;

	IEnumerator Start ()
	{
		yield return LoadLevelWithProgress(Levels.GetLevel(MatchInfo.instance.levelId).sceneName);
	}

    IEnumerator LoadLevelWithProgress(string level)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(level);

        while (!async.isDone)
        {
            loadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
}
