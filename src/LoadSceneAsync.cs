/*
 * Waits one second after Start, then loads 01_game asynchronously, yielding each frame until
 * loading is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneAsync : MonoBehaviour 
{

	string sceneName = "01_game";
	void Start () 
	{
		
		StartCoroutine(LoadSceneInBg());
	}
	
    IEnumerator LoadSceneInBg()
    {
        yield return new WaitForSeconds(1f);

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
