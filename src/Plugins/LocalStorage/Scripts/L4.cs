/*
 * Initialize builds a root object "L4" that survives scene loads and carries this component. Under
 * it go a child "DontDestroyOnLoad" container and an instance of the "L4_Layout" prefab, whose
 * "Camera" child is exposed through camera; sound and local notifications are set up last. The
 * static DontDestroyOnLoad and DestroyAllDontDestroyOnLoad use that container, so Initialize must
 * run first. The component saves L4_PlayerPrefs when it is destroyed or the app pauses.
 */
using UnityEngine;

using System;

public partial class L4 : MonoBehaviour {
	//==================================================

	private static UnityEngine.Transform dontDestroyOnLoadParent;  // DontDestroyOnLoad用

	private static Camera _camera;

	//==================================================
	#region +++ モード系 +++
	public enum PlatformMode {
		Auto,
		Editor,
		Android,
		iOS
	}

	#endregion

	//==================================================
	#region +++ 初期化 +++
	public static bool forceDisableDebugMode = false;

	static GameObject GO = null;
	static PlatformMode _platformMode;

	public static Camera camera {
		get {
			return _camera;
		}
	}

	public static void Initialize() {
		#region 本体自体

		L4.GO = new GameObject("L4");
		// Fully qualified because, inside L4, the unqualified name would resolve to L4's own
		// static DontDestroyOnLoad(GameObject).
		UnityEngine.Object.DontDestroyOnLoad(GO);
		L4.GO.AddComponent<L4>();

		#endregion

		#region
		// 破棄しないで持ち越し
		GameObject dontDestroyOnLoad = new GameObject("DontDestroyOnLoad");
		L4.dontDestroyOnLoadParent = dontDestroyOnLoad.transform;
		// Objects placed under this container outlive scene loads because their root, GO, is
		// marked DontDestroyOnLoad.
		L4.dontDestroyOnLoadParent.parent = L4.GO.transform;
		#endregion

		// 共通データ
		GameObject layoutRoot = (GameObject)GameObject.Instantiate(Resources.Load("L4_Layout", typeof(GameObject)));
		layoutRoot.transform.parent = L4.GO.transform;
		// The prefab must contain a direct child named "Camera" that has a Camera component.
		L4._camera = layoutRoot.transform.Find("Camera").GetComponent<Camera>();

		// サウンドデバイスの設定
		L4_Sound.Initialize();

		// ローカル通知の初期化
		L4_LocalNotificationController.Initialize();
	}

	public static bool isDebugMode {
		get {
			if(!Debug.isDebugBuild) {
				return false;
			}

			return true;
		}
	}

	public static void DontDestroyOnLoad(GameObject obj) {
		obj.transform.parent = L4.dontDestroyOnLoadParent;
	}

	public static void DestroyAllDontDestroyOnLoad() {
		// Destroys the container together with every object parented to it. A fresh empty
		// container then takes its place so later DontDestroyOnLoad calls still have a parent.
		GameObject.Destroy(L4.dontDestroyOnLoadParent.gameObject);
		// 破棄しないで持ち越し
		GameObject dontDestroyOnLoad = new GameObject("DontDestroyOnLoad");
		L4.dontDestroyOnLoadParent = dontDestroyOnLoad.transform;
		L4.dontDestroyOnLoadParent.parent = L4.GO.transform;
	}

	public static PlatformMode platformMode {
		get {
			// Returns Android whatever value was assigned.
			return PlatformMode.Android;
		}
		set {
			_platformMode = value;
		}
	}


	void OnDestroy() {
		L4_PlayerPrefs.Save();
	}

	void OnApplicationPause(bool pause) {
		if(pause) {
			L4_PlayerPrefs.Save();
		}
	}

	#endregion
}
