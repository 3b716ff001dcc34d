/*
 * One request to the login server: POSTs the form {msg = message id, a0, a1, ... = args} with WWW
 * as a coroutine on MainEntry, and reads the JSON reply {"type": class name, "data": {...}} with
 * LitJson: into T when type is typeName, otherwise into the error type. Exactly one of the
 * callback's two values is set; a failed exchange (no server, bad JSON) is logged and gives an
 * error-type value with RetCode 1. needLoading shows the loading overlay while it runs.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

namespace UnityNetwork
{
    public class HttpClient
    {
        private string _url;
        private string _typeName;
        private bool _needLoading;

        static HttpClient()
        {
            // ulong ids above the int range arrive as long, which LitJson does not convert itself.
            JsonMapper.RegisterImporter<long, ulong>(value => (ulong)value);
        }

        public static HttpClient New(string url, string typeName, bool needLoading)
        {
            HttpClient client = new HttpClient();
            client._url = url;
            client._typeName = typeName;
            client._needLoading = needLoading;
            return client;
        }

        public bool Request<T, ErrType>(int msg, Action<T, ErrType> cb, object[] args)
        {
            WWWForm form = new WWWForm();
            form.AddField("msg", msg.ToString());
            for (int i = 0; i < args.Length; i++)
            {
                form.AddField("a" + i, Convert.ToString(args[i]));
            }
            if (_needLoading)
            {
                Singleton<LoadingMgr>.Instance.ShowLoading();
            }
            MainEntry.Instance.StartCoroutine(Exchange(new WWW(_url, form), cb));
            return true;
        }

        // The single-type form: T is the error type, which also carries the success reply.
        public bool Request<T>(int msg, Action<T> cb, object[] args)
        {
            return Request<T, T>(msg, (ret, err) => cb(ret != null ? ret : err), args);
        }

        private IEnumerator Exchange<T, ErrType>(WWW www, Action<T, ErrType> cb)
        {
            yield return www;
            if (_needLoading)
            {
                Singleton<LoadingMgr>.Instance.CloseLoading();
            }
            T ret = default(T);
            ErrType err = default(ErrType);
            string error = www.error;
            if (string.IsNullOrEmpty(error))
            {
                try
                {
                    JsonData reply = JsonMapper.ToObject(www.text);
                    string data = reply["data"].ToJson();
                    if ((string)reply["type"] == _typeName)
                    {
                        ret = JsonMapper.ToObject<T>(data);
                    }
                    else
                    {
                        err = JsonMapper.ToObject<ErrType>(data);
                    }
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }
            if (!string.IsNullOrEmpty(error))
            {
                Debuger.LogWarning(_url + " " + error);
                ret = default(T);
                err = JsonMapper.ToObject<ErrType>("{\"RetCode\":1}");
            }
            cb(ret, err);
        }
    }
}
