/*
 * Sends a WWW request with the form on the resource root's coroutine runner and passes the
 * response text to callback, or calls onfailCB on error. It then disposes the request.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Update.Resource
{
	public class UFRequestUrl
	{
		public void RequestWebData (string url, WWWForm form, Action<string> callback, Action onfailCB)
		{
			UFResource.UFResRootScript.StartCoroutine(ReqUrl(url, form, callback,onfailCB));
		}

		IEnumerator ReqUrl(string url, WWWForm form, Action<string> callback, Action onfailCB)
		{
			WWW www = new WWW(url, form);
			yield return www;
			if(!string.IsNullOrEmpty(www.error))
			{
				if (onfailCB != null) {
					onfailCB ();
				}
			}else{
				if (callback != null) {
					callback (www.text);
				}
			}
			if(www != null) www.Dispose();
			www = null;
		}
	}
}
