/*
 * Fetches a URL in a coroutine and hands the caller a typed object parsed from the response. The
 * callback runs later, once the download has finished.
 */
using UnityEngine;
using System.Collections;
using System;


public class HttpRequestManager : MonoBehaviour
{

    public static HttpRequestManager Instance { get; private set; }

    public void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// 发送请求，处理数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="url"></param>
    /// <param name="finishCallBack"></param>
    public void Request<T>(string url, System.Action<T> finishCallBack = null, bool FailedToDo = false)
    {
        StartCoroutine(RequestCoroutine<T>(url, finishCallBack, FailedToDo));
    }

    IEnumerator RequestCoroutine<T>(string url, System.Action<T> finishCallBack, bool FailedToDo)
    {

        WWW request = new WWW(url);
        yield return request;
        if (request.isDone && string.IsNullOrEmpty(request.error))
        {

            // The body is expected to be Base64 of UTF-8 JSON; it is decoded in that order before
            // JsonUtility maps it onto T.
            byte[] bytes = System.Convert.FromBase64String(request.text);
            string resultJson = System.Text.Encoding.UTF8.GetString(bytes);
            Debug.Log(string.Format("Receive:{0}", resultJson));
            T result = JsonUtility.FromJson<T>(resultJson);
            if (finishCallBack != null)
            {
                finishCallBack(result);
            }


        }
        else if (FailedToDo)
        {
            Type type = typeof(T);
            T result = (T)type.Assembly.CreateInstance(type.FullName);
            if (finishCallBack != null)
            {
                finishCallBack(result);
            }
        }

    }
}
