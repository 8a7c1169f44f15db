/*
 * Sets an orthographic camera's size once from the screen's shape, and maps screen points back to
 * a 360-unit scale.
 */
using UnityEngine;


public class L4_CameraSizeAdjuster : MonoBehaviour {
	private bool isInitialized = false;

	private Camera targetCamera;
	private float size;


	public void Initialize() {
		if(this.isInitialized) {
			return;
		}
		bool isPortrait = Screen.height > Screen.width;
		this.size = isPortrait ? 640 : 360;

		// iPad系・横画面　かつ　iPad・横画面用レイアウト
		if(!isPortrait) {
			// Matches a 4:3 landscape screen: 1024x768 gives 0.75 * 16 = 12, so size becomes 480.
			if((Screen.height / (float)Screen.width) * 16 == 12) {
				this.size = isPortrait ? 853 : 480 ;
			}
		}

		this.targetCamera = this.GetComponent<Camera>();
		this.targetCamera.orthographicSize = this.size;
		this.isInitialized = true;
	}
	void Start() {
		this.Initialize();
	}


	/// <summary>
	/// Needs Initialize to have run so targetCamera is set; with size 480 the point is scaled by
	/// 360/480 = 0.75.
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 mousePosition) {
		// 1倍サイズに換算する
		return targetCamera.ScreenToWorldPoint(mousePosition) * 360 / size;
	}
}
