/*
 * Waits 1.5 seconds after start, then loads the scene named "1" asynchronously, yielding once per
 * frame until loading is done.
 */
using UnityEngine;
using System.Collections;

public class LoadSceneController : MonoBehaviour
{
	IEnumerator waitForSecond ()
	{
		yield return new WaitForSeconds (1.5f);
		StartCoroutine (load ());
	}

	IEnumerator load ()
	{
		AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("1");
		while (!async.isDone) {
			yield return null;
		}
	}

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (waitForSecond ());

	}

}
