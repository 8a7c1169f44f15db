/*
 * Sends HTTP GET requests on a thread-pool thread and delivers the response text or error text to
 * callbacks on Unity's main thread. A hidden persistent GameObject hosts the coroutines. The
 * worker only stores a closure in the static callBackAction, and a coroutine polls that field each
 * frame and runs the closure. The static isConnecting flag allows one request at a time: it is set
 * once the work is queued and cleared only after the callback has run.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using UnityEngine;


public class L4_WWW : MonoBehaviour {

	private static bool isConnecting;

	private static L4_WWW L4_WWW_Component = null;

	/// <summary>
	/// Creates the host object once; later calls return early while the component exists.
	/// </summary>
	private static void Initialize() {
		if (L4_WWW_Component != null) {return;}
		GameObject saveGo = new GameObject("L4_WWW");
		L4.DontDestroyOnLoad(saveGo);
		L4_WWW_Component = saveGo.AddComponent<L4_WWW>();
	}

	/// <summary>
	/// Null callbacks become no-ops, so the worker can call them without checks. The method returns
	/// at once, and the request starts on the next frame.
	/// </summary>
	public static void GetServerResponceAsync(string url, float timeoutSecond = 10, Action<string> successAction = null, Action<string> errorAction = null){
		Initialize();
		if (successAction == null) {successAction = (string response) => {};}
		if (errorAction == null) {errorAction = (string response) => {};}

		SetThread(url, timeoutSecond, successAction, errorAction);
	}

	public static void SetThread(string url, float timeoutSecond, Action<string> successAction, Action<string> errorAction) {
		if (L4_WWW_Component.gameObject == null) {
			Initialize();
		}
		L4_WWW_Component.StartCoroutine(L4_WWW_Component.SetThreadCoroutine(url, timeoutSecond, successAction, errorAction));
	}

	/// <summary>
	/// The one-frame wait lets a request started inside a callback pass the check, because
	/// CallBackAction clears isConnecting right after the callback returns, before this coroutine
	/// resumes. A request made while another is in flight throws here, which ends this coroutine
	/// without sending anything.
	/// </summary>
	private IEnumerator SetThreadCoroutine(string url, float timeoutSecond, Action<string> successAction, Action<string> errorAction) {
		yield return null;
		if (isConnecting) {
			Debug.LogError("API 通信が並列で行われようとしています。設計を見直してください");
			throw new System.Exception("L4_WWW Internet connection is not permission Simultaneous connection");
		}
		WorkerClass wc = new WorkerClass();
		WaitCallback th = new WaitCallback(wc.WorkerProcess);
		WorkerClass.Setting workerSetting = new WorkerClass.Setting(){url = url, timeoutSecond = timeoutSecond, successAction = successAction, errorAction = errorAction};
		// Cleared before queuing, so the poll below waits for this request's result rather than a
		// leftover one.
		callBackAction = null;
		ThreadPool.QueueUserWorkItem(th, workerSetting);
		isConnecting = true;
		StartCoroutine(CallBackAction());
	}

	static Action callBackAction;
	/// <summary>
	/// Called from the worker thread; it only hands over the closure and does not run it.
	/// </summary>
	public void CallBack(Action action){
		callBackAction = action;
	}

	/// <summary>
	/// Runs on the main thread and polls once per frame until the worker has stored a closure.
	/// </summary>
	IEnumerator CallBackAction() {
		while (callBackAction == null) {
			yield return null;
		}
		callBackAction();
		callBackAction = null;
		isConnecting = false;
	}

	private class WorkerClass
	{
		public void WorkerProcess(object state)
		{
			WorkerClass.Setting workerSetting = (WorkerClass.Setting)state;

			string url = workerSetting.url;

			// This is a process-wide setting that applies to every request made through
			// ServicePointManager, not just this one.
			ServicePointManager.ServerCertificateValidationCallback = L4_WWW.RemoteCertificateValidationCallback;
			
			var result = new StringBuilder();

			//リクエストとレスポンスの準備
			var request = (HttpWebRequest)WebRequest.Create (url);

			//タイムアウト秒数設定 ms→秒に換算
			request.Timeout = (int)(workerSetting.timeoutSecond * 1000);

			//NintendoSDK4.2.2の仕様
			request.UserAgent = "Android";


			if (request.UserAgent == "Editor") {
				Debug.Log ("L4_WWW リクエスト発生\n" + url);
			}

			
			// Any failure, including a timeout or an error status that GetResponse throws as a
			// WebException, reaches errorAction as the exception text, and successAction is
			// skipped.
			try {
				using HttpWebResponse response = (HttpWebResponse)request.GetResponse ();
				
				Stream st = response.GetResponseStream ();
				Encoding enc = Encoding.GetEncoding ("utf-8");
				using StreamReader sr = new StreamReader (st, enc);
				// Reads in chunks of 256 characters until Read returns 0 at the end of the stream.
				Char[] inResult = new Char[256];
				int length = sr.Read (inResult, 0, 256);
				while (length > 0) {
					string str = new string (inResult, 0, length);
					result.Append(str);
					length = sr.Read (inResult, 0, 256);
				}
				sr.Close ();
				response.Close ();
				

			} catch (Exception e) {
				L4_WWW_Component.CallBack(delegate{ workerSetting.errorAction(e.ToString()); });
				return;
			}

			L4_WWW_Component.CallBack(delegate{ workerSetting.successAction(result.ToString()); });

		}

		/// <summary>
		/// Holds the per-request data, passed to the worker as the thread-pool state object.
		/// </summary>
		public class Setting {
			public string url;
			public float timeoutSecond;
			public Action<string> successAction;
			public Action<string> errorAction;
		}

	}


	/// <summary>
	/// Accepts a server certificate only when no SSL policy errors are reported.
	/// </summary>
	static bool RemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
		return sslPolicyErrors == SslPolicyErrors.None;
	}
}
