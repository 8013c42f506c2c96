using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour
{
	public Slider loadingPageSlider;
	public Text loadingPagePercentText;

	void OnEnable()
	{
		StartCoroutine(ShowAsynchronousLoadingPage());
	}


	IEnumerator ShowAsynchronousLoadingPage()
	{
		// Waits one frame so the loading page is drawn before loading starts.
		yield return new WaitForEndOfFrame();
		AsyncOperation asynch = SceneManager.LoadSceneAsync(StaticVariableClass.SceneNameToLoad, LoadSceneMode.Single);
		asynch.allowSceneActivation = false;

		// While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
		while (!asynch.isDone)
		{
			// While activation is held, progress stops at 0.9; dividing by it maps 0.45 to 50% and
			// 0.9 to 100%.
			float progress = Mathf.Clamp01(asynch.progress / 0.9f);
			loadingPagePercentText.text = "Loading " + (progress * 100).ToString("n0") + "%";
			loadingPageSlider.value = progress;

			// Activate the Scene once loading has finished
			if (asynch.progress == 0.9f)
			{
				// 0.9 is where loading waits for activation, so allowing it here finishes the
				// load.
				asynch.allowSceneActivation = true;
			}

			yield return null;
		}
	}
}
