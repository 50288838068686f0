/*
 * Waits four seconds, then loads the main game scene in the background and holds it back before it
 * switches in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingGame : MonoBehaviour
{

	AsyncOperation GoTonextScene;
    
   // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadingNextScene());
    }

	IEnumerator LoadingNextScene(){

		yield return new WaitForSeconds(4f);
        GoTonextScene = SceneManager.LoadSceneAsync("MainGame");
        GoTonextScene.allowSceneActivation = false;
        
        while (!GoTonextScene.isDone)
		{
			// While allowSceneActivation is false, Unity stops progress at 0.9. At that point the
			// loop waits one more second before it lets the scene activate.
			if (GoTonextScene.progress == 0.9f)
			{
                yield return new WaitForSeconds(1.0f);
                GoTonextScene.allowSceneActivation = true;
			}
			yield return null;
		}
	}
}
