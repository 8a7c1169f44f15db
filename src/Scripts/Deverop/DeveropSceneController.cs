using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeveropSceneController : MonoBehaviour
{
	public static bool isInitialized = false;


	private string[] nonInitializeTargetLayout = new string[] {
		"Layout_Title"
	};

	void Start ()
	{
		StartCoroutine (InitializedCoroutine ());
	}

	IEnumerator InitializedCoroutine ()
	{
		Debug.Log ("--DeveropSceneControllerによる初期化開始--");
		// The layout check runs one frame after Start.
		yield return null;


		if (System.Array.IndexOf (nonInitializeTargetLayout, L4_LayoutController.activeLayoutName) != -1) {
			Debug.LogWarning ("現在のレイアウトはDeveropSceneController.nonInitializeTargetLayoutに設定されているため、DeveropSceneControllerによる初期化はスキップされます");
			// isInitialized is still set so code waiting on it continues. This path returns before
			// Destroy, so the object remains.
			isInitialized = true;
			yield break;
		}




		//テストのため自動でInitializedを通過させます
		isInitialized = true;





		Debug.Log ("--DeveropSceneControllerによる初期化終了--");
		yield return null;


		// Runs one frame after isInitialized becomes true.
		Destroy (gameObject);
	}
}
