/*
 * Shows the stored log message and stack trace in the child Text mesh when the object is enabled.
 * It breaks the combined text at commas and wraps each piece at 60 characters, so a 130-character
 * piece becomes lines of 60, 60 and 10.
 */
using UnityEngine;

public class ExceptionSceneController : MonoBehaviour
{
	public static string	logString = "";
	public static string	stackTrace = "";


	void OnEnable ()
	{
		
		string[] splited = (logString + "\n" + stackTrace).Split (',');

		string showLog = "";


		foreach (string oneData in splited) {
			string d = oneData;

			//一行になる文字数で管理します
			while (d.Length > 60) {
				showLog += d.Substring (0, 60) + "\n";
				d = d.Substring (60);
			}

			showLog += d + "\n";
		}

		transform.Find ("Text").GetComponent<TextMesh> ().text = showLog;
	}
}
