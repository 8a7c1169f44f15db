/*
 * Reads the device's network reachability. When it is unreachable, it opens the connecting popup;
 * the other states only log.
 */
using UnityEngine;

public class ConectCheck : MonoBehaviour {

	public  static void Check () {
		switch(Application.internetReachability)
		{
		case NetworkReachability.NotReachable:
			Popup_Connecting.View();
			Debug.Log("ネットワークには到達不可");
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			Debug.Log("キャリアデータネットワーク経由で到達可能");
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			Debug.Log("Wifiまたはケーブル経由で到達可能");
			break;
		}
	}


}
