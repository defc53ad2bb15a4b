/*
 * Stand-in for the RestClient asset (Proyecto26): GET and PUT of JSON over the Unity stand-in's
 * web part. Bodies and answers are JSON of public fields; a request goes out at once and its
 * callbacks run in the frame loop 10 frames later; a failed connection or a non-2xx answer rejects.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;

namespace Proyecto26
{
    public class ResponseHelper
    {
        public string Text { get; internal set; }
    }

    public class Promise<T>
    {
        readonly List<Action<T>> thens = new List<Action<T>>();
        readonly List<Action<Exception>> catches = new List<Action<Exception>>();

        public Promise<T> Then(Action<T> onResolved) { thens.Add(onResolved); return this; }
        public Promise<T> Catch(Action<Exception> onRejected) { catches.Add(onRejected); return this; }

        internal void Settle(T value, Exception error)
        {
            if (error == null) thens.ForEach(a => a(value));
            else catches.ForEach(a => a(error));
        }
    }

    public static class RestClient
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        public static Promise<ResponseHelper> Get(string url) => Request(HttpMethod.Get, url, null, Helper);
        public static Promise<T> Get<T>(string url) => Request(HttpMethod.Get, url, null, Read<T>);
        public static Promise<ResponseHelper> Put(string url, object body) => Request(HttpMethod.Put, url, body, Helper);
        public static Promise<T> Put<T>(string url, object body) => Request(HttpMethod.Put, url, body, Read<T>);

        static ResponseHelper Helper(string text) => new ResponseHelper { Text = text };
        static T Read<T>(string text) => JsonSerializer.Deserialize<T>(text, json);

        static Promise<T> Request<T>(HttpMethod method, string url, object body, Func<string, T> read)
        {
            var promise = new Promise<T>();
            var r = Engine.Send(method, url, body == null ? null : JsonSerializer.Serialize(body, body.GetType(), json));
            Engine.Later(() =>
            {
                if (r.ok) promise.Settle(read(r.text), null);
                else promise.Settle(default, new Exception(r.error));
            });
            return promise;
        }
    }
}
