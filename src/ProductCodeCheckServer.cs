/*
 * Checks a code with a server. CheckCode stores the callback and starts a coroutine that posts the
 * code to baseUrl + "consume-code" with a Token header, then passes the reply text as an integer
 * to the callback.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ProductCodeCheckServer : MonoBehaviour {
	private const string token = "YOUR_API_TOKEN";
	public string baseUrl;
	private Action<int> endCallback;

	public void CheckCode(string code, Action<int> callback){
		// A second call before the first reply replaces endCallback, so both replies reach the
		// newer callback.
		this.endCallback = callback;
		StartCoroutine(CheckCodeCoroutine(code));
	}

	private IEnumerator CheckCodeCoroutine (string code) {
		WWWForm form = new WWWForm ();
		form.AddField ("code", code);
		Dictionary<string,string> headers = form.headers;
		headers["Token"] = token;

		WWW www = new WWW (baseUrl + "consume-code", form.data, headers);
		// Network errors and non-integer replies both end as CONNECTION_ERROR (-2).
		int result = ProductCodeCheck.CONNECTION_ERROR;
		yield return www;
		if (String.IsNullOrEmpty (www.error)) {
			if (!Int32.TryParse (www.text, out result))
				result = ProductCodeCheck.CONNECTION_ERROR;
		}
		this.OnResultReceived(result);
	}

	private void OnResultReceived(int result){
		endCallback (result);
	}
}
