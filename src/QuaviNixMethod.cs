/*
 * A GET runs as a coroutine through WWW, so the caller must start it. A POST or PUT sends its
 * fields form-encoded through one shared HttpClient and blocks until the reply arrives. A
 * transport error, a non-success status or an exception all turn into a null text before Reply
 * parses it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// One request to the web API. The reply is parsed and handed to the callback once; a request
/// that fails gives a reply whose _meta.status is "FAIL".
/// </summary>
public class QuaviNixMethod
{
    public delegate void CallBack(JSON json);
    /// <summary>
    /// The 10-second timeout makes a stalled POST or PUT throw, and Send then returns null.
    /// </summary>
    static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public IEnumerator GetAPI(string url, string secretKey, string apiId, CallBack callBack)
    {
        WWW www = new WWW(url);
        yield return www;
        callBack(Reply(www.error == null ? www.text : null));
    }

    public void PostAPI(string url, Hashtable param, string secretKey, string apiId, CallBack callBack)
    {
        callBack(Reply(Send(HttpMethod.Post, url, param)));
    }

    public void PutAPI(string url, Hashtable param, string secretKey, string apiId, CallBack callBack)
    {
        callBack(Reply(Send(HttpMethod.Put, url, param)));
    }

    static string Send(HttpMethod method, string url, Hashtable param)
    {
        List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
        foreach (DictionaryEntry entry in param)
        {
            // Convert.ToString turns a null value into an empty string, so every key is still
            // sent.
            form.Add(new KeyValuePair<string, string>(entry.Key.ToString(), Convert.ToString(entry.Value)));
        }
        try
        {
            HttpResponseMessage reply = client.Send(new HttpRequestMessage(method, url) { Content = new FormUrlEncodedContent(form) });
            return reply.IsSuccessStatusCode ? reply.Content.ReadAsStringAsync().Result : null;
        }
        catch (Exception e)
        {
            Debug.Log(url + ": " + e.Message);
            return null;
        }
    }

    static JSON Reply(string text)
    {
        JSON json = new JSON();
        try
        {
            json.serialized = text;
        }
        catch (Exception)
        {
        }
        // A null or unparsable text leaves no status under _meta, so FAIL is written in; a status
        // the server sent is kept.
        if (json.ToJSON("_meta")["status"] == null)
        {
            json.ToJSON("_meta")["status"] = "FAIL";
        }
        return json;
    }
}
