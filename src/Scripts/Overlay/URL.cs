/*
 * Returns the store page address for the current platform mode. iOS gets its own address, and
 * Android, like any other mode, gets the Android address.
 */
using UnityEngine;

public class URL
{
	public static string GetStoreURL ()
	{
		string url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
		
		if (L4.platformMode == L4.PlatformMode.iOS) {
			url = "https://itunes.apple.com/jp/app/-/id1366842082?mt=8";
		} else if (L4.platformMode == L4.PlatformMode.Android) {
			url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
		}
		return url;
	}
}
