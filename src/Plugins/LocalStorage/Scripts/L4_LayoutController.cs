using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class L4_LayoutController : L4_MonoBehaviour {

	public static string activeLayoutName;

	[HideInInspector]
	public bool isDontDestroyLayout = false;

	//===============================================
	#region レイアウト管理

	public static void ChangeLayout(string layoutName) {
		// ブラックアウト
		L4_BlackOutController.ToBlack(
			() => {
				int childCount = L4_LayoutRoot.TF.childCount;
				for(int i = 0; i < childCount; i++) {
					Transform tf = L4_LayoutRoot.TF.GetChild(i);
					if(tf.GetComponent<L4_LayoutController>().isDontDestroyLayout) {
						continue;
					}
					Destroy(tf.gameObject);
				}

				// 生成
				GameObject layout = L4_Asset.Instantiate(layoutName);
				layout.transform.parent = L4_LayoutRoot.TF;
				L4_LayoutController.activeLayoutName = layoutName;
			}
		);
	}

	public virtual IEnumerator OnActiveLayout() {
		yield return null;
	}
	#endregion

	//===============================================
	#region レイアウトデバイス

	void OnEnable() {
		if(string.IsNullOrEmpty(activeLayoutName)) {
			if(SceneManager.GetActiveScene().name == "DeveropScene") {
				L4_LayoutController.activeLayoutName = this.gameObject.name;
			}
		}
		StartCoroutine(this.OneFrameWaiter());
	}

	IEnumerator OneFrameWaiter() {
		yield return null;

		#region デバッグ系のレイアウトを非表示
		if(!L4.isDebugMode && this.transform.Find("Debug") != null) {
			this.Hide("Debug");
			this.FindTransform("Debug").localPosition = new Vector3(10000, 0, 0);
		}

		if(this.transform.Find("OnlyEditor") != null) {
			this.Hide("OnlyEditor");
			this.FindTransform("OnlyEditor").localPosition = new Vector3(10000, 0, 0);
		}
		#endregion

		// JSONファイル更新待ち
		while(SceneManager.GetActiveScene().name == "DeveropScene" && !DeveropSceneController.isInitialized) {
			yield return null;
		}
		
		yield return null;
		StartCoroutine(this.OnActiveLayout());
	}

	public GameObject Find(string target) {
		return this.transform.Find(target).gameObject;
	}

	public Transform FindTransform(string target) {
		return this.transform.Find(target);
	}

	public void Show(string target) {
		this.transform.Find(target).gameObject.SetActive(true);
	}

	public void Hide(string target) {
		this.transform.Find(target).gameObject.SetActive(false);
	}

	public void MonoPlatformObject(L4.PlatformMode targetPlatform, Transform tf) {
		this.MonoPlatformObject(targetPlatform, tf.gameObject);
	}
	public void MonoPlatformObject(L4.PlatformMode targetPlatform, GameObject obj) {
		if(L4.platformMode != targetPlatform) {
			obj.transform.localPosition = new Vector3(0, 3000, 0);
			obj.SetActive(false);
		}
		else {
			obj.SetActive(true);
		}
	}
	#endregion
}
