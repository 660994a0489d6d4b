// Stand-in for the brainCloud client services the game calls: cloud scripts, RTT, files, virtual currency, app properties.
using System.Collections.Generic;
using BrainCloud.Server;

namespace BrainCloud
{
    public class ScriptService
    {
        private readonly BrainCloudClient client;

        internal ScriptService(BrainCloudClient client) => this.client = client;

        public void RunScript(string scriptName, string jsonScriptData, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            client.Send(() => BrainCloudServer.RunScript(client.ProfileId, scriptName, jsonScriptData), success, failure, cbObject);
        }
    }

    /// <summary>Real-time events: once enabled, what the server pushes to this profile reaches the registered callback
    /// on the client's next RunCallbacks.</summary>
    public class RTTService
    {
        private readonly BrainCloudClient client;
        private RTTCallback eventCallback;
        private bool enabled;

        internal RTTService(BrainCloudClient client) => this.client = client;

        internal string ProfileId => client.ProfileId;

        public bool IsRTTEnabled() => enabled;

        public void EnableRTT(SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            client.Send(() =>
            {
                enabled = true;
                BrainCloudServer.ConnectRTT(this);
                return new { operation = "CONNECT", service = "rtt" };
            }, success, failure, cbObject);
        }

        public void DisableRTT()
        {
            enabled = false;
            BrainCloudServer.DisconnectRTT(this);
        }

        public void RegisterRTTEventCallback(RTTCallback callback) => eventCallback = callback;

        public void DeregisterRTTEventCallback() => eventCallback = null;

        internal void Receive(string json)
        {
            client.Deliver(() =>
            {
                if (enabled)
                {
                    eventCallback?.Invoke(json);
                }
            });
        }
    }

    public class FileService
    {
        private readonly BrainCloudClient client;

        internal FileService(BrainCloudClient client) => this.client = client;

        public void UploadFileFromMemory(string cloudPath, string cloudFilename, bool shareable, bool replaceIfExists, byte[] fileData, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            byte[] copy = (byte[])fileData?.Clone() ?? new byte[0];
            client.Send(() => BrainCloudServer.StoreFile(client.ProfileId, cloudPath, cloudFilename, shareable, replaceIfExists, copy), success, failure, cbObject);
        }
    }

    public class VirtualCurrencyService
    {
        private readonly BrainCloudClient client;

        internal VirtualCurrencyService(BrainCloudClient client) => this.client = client;

        public void GetCurrency(string vcId, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            client.Send(() =>
            {
                ServerProfile profile = BrainCloudServer.Profile(client.ProfileId);
                var currencyMap = new Dictionary<string, object>();
                IEnumerable<string> ids = string.IsNullOrEmpty(vcId) ? profile.Currencies.Keys : new[] { vcId };
                foreach (string id in ids)
                {
                    Currency currency = profile.GetCurrency(id);
                    currencyMap[id] = new { currency.balance, currency.awarded, currency.consumed, currency.purchased };
                }
                return new { currencyMap };
            }, success, failure, cbObject);
        }
    }

    public class GlobalAppService
    {
        private readonly BrainCloudClient client;

        internal GlobalAppService(BrainCloudClient client) => this.client = client;

        public void ReadProperties(SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
        {
            client.Send(() =>
            {
                var properties = new Dictionary<string, object>();
                foreach (KeyValuePair<string, string> property in BrainCloudServer.Properties)
                {
                    properties[property.Key] = new { name = property.Key, value = property.Value };
                }
                return properties;
            }, success, failure, cbObject);
        }
    }
}
