// Stand-in for brainCloud's BrainCloudWrapper component: one client, its services, and the stored profile id.
using BrainCloud;
using UnityEngine;

public class BrainCloudWrapper : MonoBehaviour
{
    public BrainCloudClient Client { get; } = new BrainCloudClient();

    public ScriptService ScriptService => Client.ScriptService;
    public RTTService RTTService => Client.RTTService;
    public FileService FileService => Client.FileService;
    public VirtualCurrencyService VirtualCurrencyService => Client.VirtualCurrencyService;
    public GlobalAppService GlobalAppService => Client.GlobalAppService;

    /// <summary>The profile id kept from the last successful authentication ("" when reset).</summary>
    public string StoredProfileId { get; private set; } = "";

    /// <summary>The anonymous id kept for anonymous sign-in ("" when reset).</summary>
    public string StoredAnonymousId { get; private set; } = "";

    public void Init(string url, string secretKey, string appId, string version)
    {
        Client.Initialize(url, secretKey, appId, version);
    }

    public void RunCallbacks() => Client.RunCallbacks();

    private void Update() => RunCallbacks();

    public string GetStoredProfileId() => StoredProfileId;

    public void ResetStoredProfileId() => StoredProfileId = "";

    public void ResetStoredAnonymousId() => StoredAnonymousId = "";

    public void AuthenticateSteam(string userId, string sessionTicket, bool forceCreate, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
    {
        SuccessCallback store = (response, callbackObject) =>
        {
            StoredProfileId = Client.ProfileId;
            success?.Invoke(response, callbackObject);
        };
        Client.Authenticate("Steam", userId, forceCreate, store, failure, cbObject);
    }
}
