// Stand-in for brainCloud's BrainCloudClient: the session and the callback queue, talking to the in-process server.
using System;
using System.Collections.Generic;
using BrainCloud.Server;
using Newtonsoft.Json;

namespace BrainCloud
{
    public delegate void SuccessCallback(string jsonResponse, object cbObject);

    public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);

    public delegate void RTTCallback(string jsonResponse);

    /// <summary>
    /// One client session. Every request is queued and answered on the next <see cref="RunCallbacks"/>, as the real
    /// client delivers its responses; requests made from inside a callback wait for the call after.
    /// </summary>
    public class BrainCloudClient
    {
        private readonly Queue<Action> pending = new Queue<Action>();

        public BrainCloudClient()
        {
            ScriptService = new ScriptService(this);
            RTTService = new RTTService(this);
            FileService = new FileService(this);
            VirtualCurrencyService = new VirtualCurrencyService(this);
            GlobalAppService = new GlobalAppService(this);
        }

        public string AppId { get; private set; }
        public string AppVersion { get; private set; }
        public string ServerUrl { get; private set; }

        /// <summary>The signed-in profile, null before authentication.</summary>
        public string ProfileId { get; private set; }

        public ScriptService ScriptService { get; }
        public RTTService RTTService { get; }
        public FileService FileService { get; }
        public VirtualCurrencyService VirtualCurrencyService { get; }
        public GlobalAppService GlobalAppService { get; }

        public bool IsAuthenticated() => ProfileId != null;

        public void Initialize(string serverUrl, string secretKey, string appId, string appVersion)
        {
            ServerUrl = serverUrl;
            AppId = appId;
            AppVersion = appVersion;
        }

        public void RunCallbacks()
        {
            for (int count = pending.Count; count > 0 && pending.Count > 0; count--)
            {
                Action callback = pending.Dequeue();
                try
                {
                    callback();
                }
                catch (Exception exception)
                {
                    UnityEngine.Debug.LogException(exception);
                }
            }
        }

        public void Update() => RunCallbacks();

        internal void Authenticate(string kind, string externalId, bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject)
        {
            Send(() =>
            {
                ServerProfile profile = BrainCloudServer.Authenticate(kind, externalId, forceCreate, out bool newUser);
                ProfileId = profile.Id;
                return new
                {
                    profileId = profile.Id,
                    playerName = profile.Name,
                    newUser = newUser ? "true" : "false",
                    server_time = BrainCloudServer.ServerTimeMillis,
                };
            }, success, failure, cbObject, needsSession: false);
        }

        /// <summary>Queues a request; at the next RunCallbacks the server answers it and the matching callback runs.</summary>
        internal void Send(Func<object> request, SuccessCallback success, FailureCallback failure, object cbObject, bool needsSession = true)
        {
            pending.Enqueue(() =>
            {
                object data;
                try
                {
                    if (needsSession && !IsAuthenticated())
                    {
                        throw new ServerError(403, ServerError.NoSession, "No session: authenticate first");
                    }
                    data = request();
                }
                catch (ServerError error)
                {
                    failure?.Invoke(error.Status, error.ReasonCode, error.ToJson(), cbObject);
                    return;
                }
                success?.Invoke(JsonConvert.SerializeObject(new { status = 200, data }), cbObject);
            });
        }

        internal void Deliver(Action callback) => pending.Enqueue(callback);
    }
}
