/*
 * Keeps its object alive across scene loads and checks Initializer.isInitialized each frame. Once
 * it is true, it loads MainScene, switches to the title layout and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BootSceneController : MonoBehaviour
{
	void Start ()
	{
		//ブートシーンを他のシーンに上乗せすることを前提で作成しているので
		//DontDestroyOnLoadを呼び出す
		DontDestroyOnLoad (gameObject);
		StartCoroutine (WaitInitialize ());
	}

	IEnumerator WaitInitialize ()
	{
		while (Initializer.isInitialized == false) {
			yield return null;
		}

		SceneManager.LoadScene ("MainScene");
		L4_LayoutController.ChangeLayout ("Layout_Title");


		Destroy (gameObject);
	}
}
