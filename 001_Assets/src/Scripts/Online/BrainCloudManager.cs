using System;
using System.Collections.Generic;
using System.Linq;
using BrainCloud;
using BrainCloud.JsonFx.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.Localization;

public class BrainCloudManager : SRMonoBehaviour
{
    public LocalizedString UnableToConnectString;
    public LocalizedString UnableToConnectDescriptionString;
    public LocalizedString ContinueOfflineString;
    public LocalizedString ReconnectString;

    private Dictionary<string, object> braincloudProperties;
    public List<EnvironmentData> EnvironmentDatas = new List<EnvironmentData>();

    public float AuthTimeout = 20.0f;
    BrainCloudWrapper brainCloudWrapper => StellarManager.Instance.OnlineSystem.BrainCloudWrapper;
    public delegate void AuthenticationRequestResult(bool success);
    public delegate void AuthenticationCheckFinished(bool authenticated);
    public event AuthenticationCheckFinished OnAuthenticationCheckFinished;
    public delegate void CreateTournamentRequestResult(bool success);
    public delegate void TournamentStatusRequestResult(bool success, TournamentState state = TournamentState.None, List<TournamentPlayer> tournamentPlayers = null, List<RoomData> roomDatas = null, int playerIndex = -1, int phase = -1, bool readyStart = false, bool finalRound = false);
    public delegate void TournamentListResult(bool success, List<TournamentData> tournamentsData = null);
    public delegate void FindTournamentRequestResult(bool success, string tournamentId = null, int startingIn = 0, string region = "");
    public delegate void UpdateSpectatorResult();
    public delegate void TournamentReadyUpResult(bool success);
    public delegate void TournamentSetPlaying(bool success);
    public delegate void TournamentLeaveResult(bool success);
    public delegate void RequestAllPlayerInfoResult(bool success, List<RankData> rankedLeagues, int rankedRating, int rankedIndex, string activePlaygroundGameMode);
    public delegate void PostRankedMatchResultsResult(bool success, int newRankedRating, int newRankedLeague, int previousRankedRating, int previousRankedLeague);
    public delegate void RTTResult(bool success);
    public delegate void GetCurrencyResult(bool success, int currencyAmount);
    public delegate void PlaceMatchBetResult(bool success, string entityId);
    public delegate void MatchFinishedResult(bool success, int amountAwarded);
    public delegate void PlaceRoundBetResult(bool success, string entityId);
    public delegate void RoundFinishedResult(bool success, int amountAwarded);
    private const string authenticationFailPopupID = "authentication_failed_popup";

    private int reconnectionTries;
    private bool authenticating;
    private float authTimer;

    public void Update()
    {
        if (brainCloudWrapper)
        {
            brainCloudWrapper.RunCallbacks();
        }

        if (authenticating)
        {
            authTimer += Time.deltaTime;

            if (authTimer > AuthTimeout)
            {
                AuthenticateResult(false, "TimeOut");
            }
        }
    }

    public void AuthenticationCheck()
    {
        if (IsAuthenticated()) //system connections
        {
            askEula(isAuthenticated: true);
            return;
        }

        var buildManifest = Resources.Load<TextAsset>("BuildData/BuildManifest");
        string environment = "";
        if (buildManifest != null)
        {

            JObject buildData = JObject.Parse(buildManifest.text);
            environment = (string)buildData["environment"];
        }
        else
        {
            CustomLog.Print("Braincloud: BuildManifest not found environment set to dev", "online");
            environment = "Dev";
        }
        CustomLog.Print($"Braincloud connecting to {environment} environment", "online");
        int currentEnviroment = EnvironmentDatas.FindIndex(x => x.ID == environment);
        EnvironmentData newEnviromentData = EnvironmentDatas[0];
        if (currentEnviroment != -1)
        {
            newEnviromentData = EnvironmentDatas[currentEnviroment];
        }

        brainCloudWrapper.Init(newEnviromentData.DispacherURL, newEnviromentData.AppSecret, newEnviromentData.AppId, newEnviromentData.AppVersion);

        uiManager.OnlineAuthenticate.Show();
        StellarPlatformEvents.AuthenticationBrainCloudResult += AuthenticateResult;
        stellarInputSystem.BlockInput();
        authenticating = true;
        authTimer = 0.0f;

        stellarPlatformSystem.OnlineSystem.AuthenticateBraincloud();
    }

    public void AuthenticateResult(bool success, string error)
    {
        if (!authenticating)
        {
            return;
        }

        StellarPlatformEvents.AuthenticationBrainCloudResult -= AuthenticateResult;
        authenticating = false;

        if (success)
        {
            brainCloudWrapper.GlobalAppService.ReadProperties((string response, object cbObject) =>
            {
                Dictionary<string, object> brainCloudRawProperties = (Dictionary<string, object>)JsonReader.Deserialize(response);
                braincloudProperties = (Dictionary<string, object>)brainCloudRawProperties["data"];
            });
            CustomLog.Print($"Braincloud authentication succeeded", "online");
            uiManager.OnlineAuthenticate.Hide();
            askEula(isAuthenticated: true);
        }
        else
        {
            CustomLog.Print($"Braincloud authentication failed {error}", "online");

            uiManager.PopupManager.OptionSelected += OnAuthenticationFailOptionSelected;
            uiManager.PopupManager.ShowConfirmationWindow(authenticationFailPopupID, UnableToConnectString.GetLocalizedString(), UnableToConnectDescriptionString.GetLocalizedString(), ContinueOfflineString.GetLocalizedString(), ReconnectString.GetLocalizedString(), ConfirmationPopup.Style.Default);
        }

        stellarInputSystem.UnblockInput();
    }

    public bool GetTournamentModeActive()
    {
        return bool.Parse((braincloudProperties["tournamentModeActive"] as Dictionary<string, object>)["value"].ToString());
    }

    private async void askEula(bool isAuthenticated)
    {
        await Awaitable.WaitForSecondsAsync(0.5f);

        if (saveManager.Data.EulaAccepted)
        {
            EulaAnswered(isAuthenticated, true);
            return;
        }


        uiManager.PopupManager.ShowEulaPopUp("eula", isAuthenticated);
    }

    public void EulaAnswered(bool isAuthenticated, bool eulaAccepted)
    {
        if (eulaAccepted)
        {
            saveManager.Data.EulaAccepted = true;
            saveManager.Save();
            OnAuthenticationCheckFinished?.Invoke(isAuthenticated);
        }
        else
        {
            OnAuthenticationCheckFinished?.Invoke(false);
        }
    }

    private void OnAuthenticationFailOptionSelected(string popUpID, int optionIndex)
    {
        if (popUpID != authenticationFailPopupID)
        {
            return;
        }
        uiManager.PopupManager.OptionSelected -= OnAuthenticationFailOptionSelected;
        uiManager.OnlineAuthenticate.Hide();

        if (optionIndex == 2)
        {
            AuthenticationCheck();
            return;
        }
        askEula(isAuthenticated: false);
    }

    private Dictionary<string, object> GetDataFromJSONResponse(string jsonResponse, string[] dataPath)
    {
        //Deserialize raw response
        var responseData = JsonReader.Deserialize<Dictionary<string, object>>(jsonResponse);
        //Get the desired info from the path
        for (int st = 0; st < dataPath.Length; st++)
        {
            if (responseData.TryGetValue(dataPath[st], out var outputData))
            {
                responseData = (Dictionary<string, object>)outputData;
            }
        }

        return responseData;
    }

    private object GetDataFromJSONArrayResponse(string jsonResponse, string[] dataPath)
    {
        //Deserialize raw response
        var responseData = JsonReader.Deserialize<Dictionary<string, object>>(jsonResponse) as object;
        //Get the desired info from the path
        for (int st = 0; st < dataPath.Length; st++)
        {
            if (responseData is Dictionary<string, object> stringObjectDictionary)
            {
                object outputData;
                if (stringObjectDictionary.TryGetValue(dataPath[st], out outputData))
                {
                    responseData = outputData;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        return responseData;
    }

    public bool IsAuthenticated()
    {
        return (brainCloudWrapper.Client.IsAuthenticated());
    }

    //BETTING METHODS
    public void PlaceMatchBet(int round, List<PlayerBetData> bets, string raceId, string entityId, PlaceMatchBetResult placeMatchBetResult = null)
    {
        string scriptName = "betting/PlaceMatchBet";

        //  create list of maps as script bets data for json
        List<Dictionary<string, object>> roundBets = new List<Dictionary<string, object>>();
        foreach (var bet in bets)
        {
            roundBets.Add(new Dictionary<string, object>()
            {
                { "playerId", bet.PlayerId },
                {"amount", bet.Amount }
            });
        }
        // json data for script data
        Dictionary<string, object> jsonMap = new Dictionary<string, object>();
        jsonMap.Add("bets", roundBets);
        jsonMap.Add("raceID", raceId);
        jsonMap.Add("round", round);
        jsonMap.Add("entityID", entityId);

        string scriptData = JsonWriter.Serialize(jsonMap);

        SuccessCallback success = (jsonResponse, cbObject) =>
        {
            if (jsonResponse == null) { return; }

            Dictionary<string, object> InfoData = JsonReader.Deserialize<Dictionary<string, object>>(jsonResponse);
            if (InfoData.ContainsKey("data"))
            {
                Dictionary<string, object> responseData = (Dictionary<string, object>)InfoData["data"];
                if (responseData.ContainsKey("response"))
                {
                    Dictionary<string, object> responseDataInfo = (Dictionary<string, object>)responseData["response"];
                    string returnedData = "";
                    if (responseDataInfo.ContainsKey("entityId"))
                    {
                        returnedData = responseDataInfo["entityId"] as string;
                    }

                    placeMatchBetResult?.Invoke(true, returnedData);
                }

            }
        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            Debug.Log($"Failed | {status}  {reasonCode}  {jsonError}");
            placeMatchBetResult?.Invoke(false, "");
        };

        //  make the request
        brainCloudWrapper.ScriptService.RunScript(scriptName, scriptData, success, failure);
    }

    public void MatchBetFinished(string raceId, string winnerId, string entityId, MatchFinishedResult placeMatchBetResult = null)
    {
        string scriptName = "betting/MatchFinished";

        // json data for script data
        Dictionary<string, object> jsonMap = new Dictionary<string, object>();
        jsonMap.Add("winnerID", winnerId);
        jsonMap.Add("raceID", raceId);
        jsonMap.Add("entityID", entityId);
        string scriptData = JsonWriter.Serialize(jsonMap);

        SuccessCallback success = (jsonResponse, cbObject) =>
        {
            if (jsonResponse != null)
            {
                Dictionary<string, object> scriptResponse = JsonReader.Deserialize<Dictionary<string, object>>(jsonResponse);
                if (scriptResponse.ContainsKey("data"))
                {
                    Dictionary<string, object> scriptResponseData = (Dictionary<string, object>)scriptResponse["data"];
                    if (scriptResponseData.ContainsKey("response"))
                    {
                        Dictionary<string, object> responseData = (Dictionary<string, object>)scriptResponseData["response"];
                        if (responseData.ContainsKey("amountAwarded"))
                        {
                            placeMatchBetResult?.Invoke(true, Convert.ToInt32(responseData["amountAwarded"]));
                        }
                    }
                }
            }
        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            placeMatchBetResult?.Invoke(false, 0);
        };

        //  make the request
        brainCloudWrapper.ScriptService.RunScript(scriptName, scriptData, success, failure);
    }

    public void PlaceRoundBet(List<PlayerBetData> bets, string raceId, string entityId, PlaceRoundBetResult placeRoundBetResult = null)
    {
        string scriptName = "betting/PlaceRoundBet";

        //  create list of maps as script bets data for json
        List<Dictionary<string, object>> roundBets = new List<Dictionary<string, object>>();
        foreach (var bet in bets)
        {
            roundBets.Add(new Dictionary<string, object>()
            {
                { "playerId", bet.PlayerId },
                {"amount", bet.Amount }
            });
        }
        // json data for script data
        Dictionary<string, object> jsonMap = new Dictionary<string, object>();
        jsonMap.Add("bets", roundBets);
        jsonMap.Add("raceID", raceId);
        jsonMap.Add("entityID", entityId);

        string scriptData = JsonWriter.Serialize(jsonMap);

        SuccessCallback success = (jsonResponse, cbObject) =>
        {
            if (jsonResponse == null) { return; }
            Dictionary<string, object> InfoData = JsonReader.Deserialize<Dictionary<string, object>>(jsonResponse);
            if (InfoData.ContainsKey("data"))
            {
                Dictionary<string, object> responseData = (Dictionary<string, object>)InfoData["data"];
                if (responseData.ContainsKey("response"))
                {
                    Dictionary<string, object> responseDataInfo = (Dictionary<string, object>)responseData["response"];
                    string returnedData = "";
                    if (responseDataInfo.ContainsKey("entityId"))
                    {
                        returnedData = responseDataInfo["entityId"] as string;
                    }

                    placeRoundBetResult?.Invoke(true, returnedData);
                }

            }
        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            Debug.Log($"Failed | {status}  {reasonCode}  {jsonError}");
            placeRoundBetResult?.Invoke(false, "");
        };

        //  make the request
        brainCloudWrapper.ScriptService.RunScript(scriptName, scriptData, success, failure);
    }

    public void RoundBetFinished(string raceId, string winnerId, string entityId, RoundFinishedResult placeMatchBetResult = null)
    {
        string scriptName = "betting/RoundFinished";

        // json data for script data
        Dictionary<string, object> jsonMap = new Dictionary<string, object>();
        jsonMap.Add("winnerID", winnerId);
        jsonMap.Add("raceID", raceId);
        jsonMap.Add("entityID", entityId);
        string scriptData = JsonWriter.Serialize(jsonMap);

        SuccessCallback success = (jsonResponse, cbObject) =>
        {
            int amountAwarded = 0;
            if (jsonResponse != null)
            {
                Dictionary<string, object> scriptResponse = JsonReader.Deserialize<Dictionary<string, object>>(jsonResponse);
                if (scriptResponse.ContainsKey("data"))
                {
                    Dictionary<string, object> scriptResponseData = (Dictionary<string, object>)scriptResponse["data"];
                    if (scriptResponseData.ContainsKey("response"))
                    {
                        Dictionary<string, object> responseData = (Dictionary<string, object>)scriptResponseData["response"];
                        if (responseData.ContainsKey("amountAwarded"))
                        {
                            amountAwarded = Convert.ToInt32(responseData["amountAwarded"]);
                        }
                    }
                }
            }
            placeMatchBetResult?.Invoke(true, amountAwarded);

        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            Debug.Log($"Failed | {status}  {reasonCode}  {jsonError}");
            placeMatchBetResult?.Invoke(false, 0);
        };

        //  make the request
        brainCloudWrapper.ScriptService.RunScript(scriptName, scriptData, success, failure);
    }

    public void GetCurrency(GetCurrencyResult getCurrency = null)
    {
        string vcId = "BettingCurrency";
        SuccessCallback success = (response, cbObject) =>
        {
            if (response == null) { return; }
            Dictionary<string, object> ciRawResponse = (Dictionary<string, object>)JsonReader.Deserialize(response);
            if (ciRawResponse.ContainsKey("data"))
            {
                var blah = (Dictionary<string, object>)ciRawResponse["data"];
                if (blah.ContainsKey("currencyMap"))
                {
                    var currencyMap = (Dictionary<string, object>)blah["currencyMap"];
                    if (currencyMap.ContainsKey(vcId))
                    {
                        var currencyData = (Dictionary<string, object>)currencyMap[vcId];
                        if (currencyData.ContainsKey("balance"))
                        {
                            var currencyAmount = Convert.ToInt32(currencyData["balance"]);
                            getCurrency?.Invoke(true, currencyAmount);
                        }
                    }
                }
            }
        };

        FailureCallback failure = (status, code, error, cbObject) =>
        {
            getCurrency?.Invoke(false, 0);
        };

        brainCloudWrapper.VirtualCurrencyService.GetCurrency(vcId, success, failure);
    }
    // BETTING METHODS END

    /// <summary>
    /// Try to find the tournament with the criteria established, sending the player's nickname and icon 
    /// if there is not a tournament available, the server will create it, if not then the server will make you join the tournament
    /// </summary>
    /// <param name="iconID">The playing icon ID</param>
    /// <param name="regionID">The playing region</param>
    /// <param name="tournamentRequestResult">Callback that handles the result after requesting the tournament to the server</param>
    public void FindTournament(string iconID, string regionID, FindTournamentRequestResult tournamentRequestResult = null)
    {
        string crossplay = "";
        string platform = stellarPlatformSystem.Platform.ToString();

        if (stellarOnlineSystem.CrossplayEnabled)
        {
            crossplay = "All";
        }
        else
        {
            crossplay = stellarPlatformSystem.PlatformFamily.ToString();
        }

        string scriptName = "tournament/FindTournament";
        Dictionary<string, object> data = new Dictionary<string, object>
        {
            {"Nick", stellarDataSystem.MainUserNickname },
            { "PlayerIcon", iconID},
            {"Region", regionID },
            {"Crossplay", crossplay },
            {"Platform", platform }
        };

        string jsonScriptData = JsonWriter.Serialize(data);

        SuccessCallback success = (response, cbObject) =>
        {
            HandleTournamentFoundSuccess(cbObject, tournamentRequestResult, response);

        };

        //The Failure callback is executed when the script execution fails in
        //some way.
        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            tournamentRequestResult?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    public void JoinTournament(string iconID, string tournamentID, FindTournamentRequestResult tournamentRequestResult = null)
    {
        string scriptName = "tournament/JoinTournament";
        string platform = stellarPlatformSystem.Platform.ToString();

        Dictionary<string, object> data = new Dictionary<string, object>
        {
            {"Nick", stellarDataSystem.MainUserNickname },
            { "PlayerIcon", iconID},
            {"leaderboardId", tournamentID },
            {"Platform", platform }
        };

        string jsonScriptData = JsonWriter.Serialize(data);

        SuccessCallback success = (response, cbObject) =>
        {
            HandleTournamentJoinSuccess(cbObject, tournamentRequestResult, response);

        };

        //The Failure callback is executed when the script execution fails in
        //some way.
        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            tournamentRequestResult?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Enables the websocket connection in order to receive RTT messages from the server
    /// </summary>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after receiving a tournament RTT message from the server</param>
    /// <param name="RTTConnectedCompleted">Callback that handles the result of attempting the connection to the websocket</param>
    public void EnableRTT(TournamentStatusRequestResult tournamentRequestCompleted = null, RTTResult RTTConnectedCompleted = null)
    {
        if (brainCloudWrapper.RTTService.IsRTTEnabled())
        {
            return;
        }

        reconnectionTries = 0;

        //The Success callback is executed when the RTT connection is successfully initiated.
        SuccessCallback successEnt = (response, cbObject) =>
        {
            OnRTTSuccess(response, cbObject, tournamentRequestCompleted, RTTConnectedCompleted);
        };

        //The Failure callback is executed when the connection request fails.
        FailureCallback failure = (status, code, error, cbObject) =>
        {
            OnRTTFailure(status, code, error, cbObject, tournamentRequestCompleted, RTTConnectedCompleted);
        };

        CustomLog.Print("EnableRTT", "tournament");

        brainCloudWrapper.RTTService.EnableRTT(successEnt, failure);
    }

    /// <summary>
    /// Callback triggered when the websocket succcessfully connects
    /// </summary>
    /// <param name="response">response result from the server after successfully connecting to the websocket</param>
    /// <param name="cbObject">callback object for the request</param>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after receiving a tournament RTT message from the server</param>
    /// <param name="RTTConnectedCompleted">Callback that handles the result of attempting the connection to the websocket</param>
    private void OnRTTSuccess(string response, object cbObject, TournamentStatusRequestResult tournamentRequestCompleted = null, RTTResult RTTConnectedCompleted = null)
    {

        RTTCallback subscribeEventsCallback = (eventRes) =>
        {
            HandleTournamentUpdate(tournamentRequestCompleted, eventRes);
        };

        CustomLog.Print($"RegisterRTTEventCallback", $"tournament");
        //Tell the RTT client we are ready to start receiving events
        RTTConnectedCompleted?.Invoke(true);
        brainCloudWrapper.RTTService.RegisterRTTEventCallback(subscribeEventsCallback);
    }

    /// <summary>
    /// Callback triggered when the websocket fails to connect
    /// </summary>
    /// <param name="status">response code from the websocket after sending the connection request</param>
    /// <param name="reasonCode">status code for the server's response</param>
    /// <param name="responseData">json response from the server</param>
    /// <param name="cbPostObject">callback object for the request</param>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after receiving a tournament RTT message from the server</param>
    /// <param name="RTTConnectedCompleted">Callback that handles the result of attempting the connection to the websocket</param>
    private void OnRTTFailure(int status, int reasonCode, string responseData, object cbPostObject, TournamentStatusRequestResult tournamentRequestCompleted = null, RTTResult RTTConnectedCompleted = null)
    {
        //The Success callback is executed when the RTT connection is successfully initiated.
        SuccessCallback successEnt = (response, cbObject) =>
        {
            OnRTTSuccess(response, cbObject, tournamentRequestCompleted, RTTConnectedCompleted);
        };

        //The Failure callback is executed when the connection request fails.
        FailureCallback failure = (status, code, error, cbObject) =>
        {
            OnRTTFailure(status, code, error, cbObject, tournamentRequestCompleted, RTTConnectedCompleted);
        };

        if (reconnectionTries < 5)
        {
            CustomLog.Print($"[EnableRTT Failed] {status}  {reasonCode}  {responseData} retrying", "tournament");
            brainCloudWrapper.RTTService.EnableRTT(successEnt, failure);

            reconnectionTries++;

        }
        else
        {
            CustomLog.Print($"[EnableRTT Failed] {status}  {reasonCode}  {responseData} failed", "tournament");
            RTTConnectedCompleted?.Invoke(false);
            tournamentRequestCompleted?.Invoke(false);
        }
    }

    /// <summary>
    /// Disables the websocket connection on the server
    /// </summary>
    public void DisableRTT()
    {
        if (!brainCloudWrapper.RTTService.IsRTTEnabled())
        {
            return;
        }
        brainCloudWrapper.RTTService.DeregisterRTTEventCallback();
        brainCloudWrapper.RTTService.DisableRTT();
    }

    /// <summary>
    /// Callback triggered after finding a tournament on the server
    /// </summary>
    /// <param name="cbObject">callback object for the request</param>
    /// <param name="tournamentRequestResult">The response JSON</param>
    /// <param name="response"></param>
    private void HandleTournamentFoundSuccess(object cbObject, FindTournamentRequestResult tournamentRequestResult, string response = null)
    {
        if (response == null)
        {
            return;
        }
        var result = JsonReader.Deserialize<Dictionary<string, object>>(response);

        if (result.ContainsKey("data"))
        {
            var data = ((Dictionary<string, object>)result["data"])["response"] as Dictionary<string, object>;
            if (data != null)
            {
                string tournamentId = data["leaderboardId"] as string;
                string region = data["region"] as string;
                int startingIn = Convert.ToInt32(data["startingIn"]);

                tournamentRequestResult?.Invoke(true, tournamentId, startingIn, region);
            }
        }
    }

    /// <summary>
    /// Callback triggered after attempting to join a tournament on the server
    /// </summary>
    /// <param name="cbObject">callback object for the request</param>
    /// <param name="tournamentRequestResult">The response JSON</param>
    /// <param name="response">the json response object</param>
    private void HandleTournamentJoinSuccess(object cbObject, FindTournamentRequestResult tournamentRequestResult, string response = null)
    {
        if (response == null)
        {
            return;
        }
        var result = JsonReader.Deserialize<Dictionary<string, object>>(response);

        if (result.ContainsKey("data"))
        {
            var data = ((Dictionary<string, object>)result["data"])["response"] as Dictionary<string, object>;
            if (data != null)
            {
                bool joined = (bool)data["joined"];
                string tournamentId = data["leaderboardId"] as string;
                string region = data["region"] as string;
                int startingIn = Convert.ToInt32(data["startingIn"]);

                tournamentRequestResult?.Invoke(joined, tournamentId, startingIn, region);
            }
        }
    }

    /// <summary>
    /// Gets the list of all active tournaments on the server
    /// </summary>
    public void GetTournamentList(TournamentListResult tournamentRequestCompleted = null)
    {

        string scriptName = "tournament/GetTournamentList";

        var data = new Dictionary<string, object>();

        string jsonScriptData = JsonWriter.Serialize(data);

        //The Success callback is executed when the script execution has succeeded.
        //Note that script failures return a 200 status code hence you must parse the response to
        //check for script failures.
        SuccessCallback success = (response, cbObject) =>
        {
            HandleGetTournamentListFoundSuccess(cbObject, tournamentRequestCompleted, response);
        };

        //The Failure callback is executed when the script execution fails in
        //some way.
        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Triggers a websocket update event in order to best suit the updating needs of the clients
    /// </summary>
    /// <param name="tournamentID">Tournament Id</param>
    public void GetTournamentUpdate(string tournamentID)
    {

        string scriptName = "/tournament/SendTournamentUpdate";

        var data = new Dictionary<string, object>();

        data.Add("leaderboardId", tournamentID);

        string jsonScriptData = JsonWriter.Serialize(data);

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , null
           , null);
    }

    /// <summary>
    /// Callback triggered after requesting the list of tournaments
    /// </summary>
    /// <param name="cbObject">callback object for the request</param>
    /// <param name="tournamentRequestCompleted">The response list of TournamentData</param>
    /// <param name="response">The json response string</param>
    private void HandleGetTournamentListFoundSuccess(object cbObject, TournamentListResult tournamentRequestCompleted, string response = null)
    {
        if (response == null)
        {
            tournamentRequestCompleted?.Invoke(false);
            return;
        }

        object playerInfoData = GetDataFromJSONArrayResponse(response, new string[] { "data", "response" });
        List<TournamentData> tournamentsData = new List<TournamentData>();
        if (playerInfoData is Dictionary<string, object>[] tournaments)
        {
            foreach (var tournamentRaw in tournaments)
            {
                List<TournamentPlayer> gatheredPlayers = new List<TournamentPlayer>();
                string tournamentId = tournamentRaw["leaderboardId"].ToString();
                TournamentData tournament = new TournamentData();
                if (tournamentRaw.TryGetValue("playerGroups", out var tournamentPlayer))
                {
                    if (tournamentPlayer is object[] tournamentPlayerArr)
                    {
                        List<Dictionary<string, object>> players = new List<Dictionary<string, object>>();
                        int actualRoom = 0;
                        foreach (Dictionary<string, object> player in tournamentPlayerArr)
                        {
                            TournamentPlayer listPlayerData = new TournamentPlayer();
                            listPlayerData.PlayerID = (string)player["playerId"];
                            listPlayerData.RoomID = (int)player["roomNumber"];
                            listPlayerData.PlayerIcon = (string)player["playerIcon"];
                            listPlayerData.LocalPlayer = false;
                            listPlayerData.NickName = (string)player["nickname"];
                            listPlayerData.Platform = (string)player["platform"];
                            listPlayerData.Master = (bool)player["roomMaster"];
                            listPlayerData.Phase = (int)player["phase"];
                            if (Enum.TryParse((string)player["playerStatus"], out TournamentPlayerState playerStatus))
                            {
                                listPlayerData.State = playerStatus;
                            }

                            gatheredPlayers.Add(listPlayerData);
                            actualRoom++;
                        }
                    }
                }

                if (Enum.TryParse((string)tournamentRaw["status"], out TournamentState tournamentState))
                {
                    tournament.State = tournamentState;
                }
                tournament.Region = (string)tournamentRaw["region"];
                tournament.CurrentPhase = (int)tournamentRaw["phase"];
                if (tournamentRaw.TryGetValue("spectators", out var spectators))
                {
                    if (spectators is object[] spectatorsArr)
                    {
                        tournament.SpectatorsAmount = spectatorsArr.Length;
                    }
                }

                tournament.CurrentTournamentId = tournamentId;
                tournament.TournamentPhases = new List<TournamentPhaseData>();

                TournamentPhaseData data = new TournamentPhaseData();
                data.TournamentPlayers = gatheredPlayers;
                data.CurrentPhase = true;
                tournament.TournamentPhases.Add(data);
                tournamentsData.Add(tournament);
            }
        }

        tournamentRequestCompleted?.Invoke(true, tournamentsData);
    }

    /// <summary>
    /// Proccesses the data recieved from the websocket server
    /// </summary>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after receiving a tournament RTT message from the server</param>
    /// <param name="response">json data recieved from the server</param>
    private void HandleTournamentUpdate(TournamentStatusRequestResult tournamentRequestCompleted = null, string response = null)
    {

        if (response == null)
        {
            tournamentRequestCompleted?.Invoke(false);
            return;
        }
        CustomLog.Print("Tournament update  " + response, "tournament");
        int playerIndex = -1;
        List<TournamentPlayer> tournamentPlayers = new List<TournamentPlayer>();
        List<RoomData> roomDatas = new List<RoomData>();

        bool readyUp = false;
        bool finalRound = false;

        string profileId = brainCloudWrapper.GetStoredProfileId();
        var innerData = JsonReader.Deserialize<Dictionary<string, object>>(response);
        if(!innerData.ContainsKey("data"))
        {
            tournamentRequestCompleted?.Invoke(false);
            return;
        }

        var data = (Dictionary<string, object>)innerData["data"];
        var data2 = data["eventData"];
        if ((string)data["eventType"] != "tournamentUpdate")
        {
            return;
        }
        if (data2 is Dictionary<string, object> payloadEvent)
        {
            if (Enum.TryParse((string)payloadEvent["status"], out TournamentState tournamentState))
            {
                int phase = Convert.ToInt32(payloadEvent["phase"]);
                readyUp = (bool)payloadEvent["readyStart"];
                finalRound = (bool)payloadEvent["finalRound"];
                if (payloadEvent.TryGetValue("roomData", out var roomDataRaw))
                {
                    if (roomDataRaw is object[] roomDataArr)
                    {
                        List<Dictionary<string, object>> players = new List<Dictionary<string, object>>();
                        foreach (object roomRaw in roomDataArr)
                        {
                            RoomData roomData = new RoomData();
                            roomData.NPCs = new List<NPCData>();
                            Dictionary<string, object> room = (Dictionary<string, object>)roomRaw;
                            roomData.Players = Convert.ToInt32(room["players"]);
                            if (Enum.TryParse((string)room["state"], out TournamentRoomState roomState))
                            {
                                roomData.State = roomState;
                            }

                            if (room.TryGetValue("bots", out var botsRaw))
                            {
                                if (botsRaw is object[] botsArr)
                                {
                                    if (botsArr.Length > 0)
                                    {
                                        foreach (var npcRaw in botsArr)
                                        {
                                            if (npcRaw != null)
                                            {
                                                try
                                                {
                                                    NPCData npcData = new NPCData();
                                                    Dictionary<string, object> npcDataDic = (Dictionary<string, object>)npcRaw;
                                                    if (npcDataDic.TryGetValue("Nickname", out var nickname))
                                                    {
                                                        npcData.Nickname = (string)nickname;
                                                    }
                                                    if (npcDataDic.TryGetValue("Character", out var character))
                                                    {
                                                        npcData.Character = (string)character;
                                                    }
                                                    if (npcDataDic.TryGetValue("Costume", out var costume))
                                                    {
                                                        npcData.Costume = Convert.ToInt32(costume);
                                                    }
                                                    if (npcDataDic.TryGetValue("Title", out var title))
                                                    {
                                                        npcData.Title = Convert.ToInt32(title);
                                                    }
                                                    if (npcDataDic.TryGetValue("Background", out var background))
                                                    {
                                                        npcData.Background = Convert.ToInt32(background);
                                                    }
                                                    if (npcDataDic.TryGetValue("Icon", out var icon))
                                                    {
                                                        npcData.Icon = Convert.ToInt32(icon);
                                                    }

                                                    if (npcDataDic.TryGetValue("CatchPhrase", out var CatchPhrase))
                                                    {
                                                        npcData.CatchPhrase = Convert.ToInt32(CatchPhrase);
                                                    }

                                                    if (npcDataDic.TryGetValue("Trail", out var trail))
                                                    {
                                                        npcData.Trail = Convert.ToInt32(trail);
                                                    }
                                                    if (npcDataDic.TryGetValue("KnockedDown", out var knockedDown))
                                                    {
                                                        npcData.KnockedDown = (bool)knockedDown;
                                                    }

                                                    roomData.NPCs.Add(npcData);
                                                }
                                                catch
                                                {
                                                    Debug.LogError("Error proccessing npc data: " + npcRaw.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            roomDatas.Add(roomData);
                        }
                    }
                }

                if (payloadEvent.TryGetValue("playerGroups", out var tournamentPlayerRaw))
                {
                    if (tournamentPlayerRaw is object[] tournamentPlayerArr)
                    {
                        List<Dictionary<string, object>> players = new List<Dictionary<string, object>>();
                        int actualRoom = 0;
                        foreach (var playerRaw in tournamentPlayerArr)
                        {
                            TournamentPlayer listPlayerData = new TournamentPlayer();
                            Dictionary<string, object> player = (Dictionary<string, object>)playerRaw;
                            listPlayerData.PlayerID = (string)player["playerId"];
                            listPlayerData.RoomID = Convert.ToInt32(player["roomNumber"]);
                            listPlayerData.PlayerIcon = (string)player["playerIcon"];
                            listPlayerData.LocalPlayer = profileId == listPlayerData.PlayerID;
                            listPlayerData.NickName = (string)player["nickname"];
                            listPlayerData.Master = (bool)player["roomMaster"];
                            listPlayerData.Platform = (string)player["platform"];
                            listPlayerData.Phase = Convert.ToInt32(player["phase"]);
                            if (Enum.TryParse((string)player["playerStatus"], out TournamentPlayerState playerStatus))
                            {
                                listPlayerData.State = playerStatus;
                            }

                            tournamentPlayers.Add(listPlayerData);
                            if (profileId == listPlayerData.PlayerID)
                            {
                                playerIndex = actualRoom;
                            }
                            actualRoom++;
                        }
                    }
                }

                tournamentRequestCompleted?.Invoke(true, tournamentState, tournamentPlayers, roomDatas, playerIndex, phase, readyUp, finalRound);

            }
            else
            {
                Debug.LogError("Parsing enum error," + (string)payloadEvent["status"] + "its not a valid tournament state");
                tournamentRequestCompleted?.Invoke(false);
            }
        }
        else
        {
            tournamentRequestCompleted?.Invoke(false);
        }

    }

    /// <summary>
    /// Removes the player from the active room, if only bots are remaining, the room will be deleted, if the player is the tournament master, his role will pass to the next active player
    /// </summary>
    /// <param name="tournamentId">Tournament ID</param>
    /// <param name="winnersNpcs"> In case the player is a spectator, this parameter will be used for giving reward to the respective bot, so the bet will have a valid winner</param>
    /// <param name="diconnect"> The player is disconnecting, no more tournaments will be found for him</param>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after requesting to leave the ongoing tournament</param>
    public void LeaveTournament(string tournamentId, List<NPCData> winnersNpcs = null, bool diconnect = false, TournamentLeaveResult tournamentRequestCompleted = null)
    {
        if (stellarDataSystem.PlayerIsSpectator)
        {
            UpdateSpectatorsAmount("decrease", false);
        }

        if (diconnect)
        {
            DisableRTT();
        }

        string scriptName = "tournament/LeaveTournament";

        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", tournamentId);
        data.Add("botWinners", winnersNpcs);
        data.Add("disconnect", diconnect);
        string jsonScriptData = JsonWriter.Serialize(data);
        //The Success callback is executed when the script execution has succeeded.
        //Note that script failures return a 200 status code hence you must parse the response to
        //check for script failures.
        SuccessCallback success = (response, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(true);
        };

        //The Failure callback is executed when the script execution fails in
        //some way.
        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            Debug.LogError($"Cloud Code script FAILED: {jsonError}");
            tournamentRequestCompleted?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Sets the local player ready up status to signal that he is ready to play the tournament
    /// </summary>
    /// <param name="tournamentId">Tournament ID</param>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after setting the player ready status</param>
    public void ReadyUpTournament(string tournamentId, TournamentReadyUpResult tournamentRequestCompleted = null)
    {
        string scriptName = "tournament/ReadyUp";
        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", tournamentId);

        string jsonScriptData = JsonWriter.Serialize(data);

        SuccessCallback success = (response, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(true);

        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Sends a message to the server to force the tournament to prepare its tracks
    /// </summary>
    /// <param name="tournamentId">Tournament ID</param>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after setting send the message to the servers to force the tournament to start</param>
    public void ForceTournamentPrepare(string tournamentId, TournamentReadyUpResult tournamentRequestCompleted = null)
    {
        string scriptName = "/tournament/ForcePrepare";
        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", tournamentId);

        string jsonScriptData = JsonWriter.Serialize(data);

        SuccessCallback success = (response, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(true);

        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Sets the tournament status to its playing phase
    /// </summary>
    /// <param name="tournamentId">The curren tournament's ID</param>
    /// <param name="tournamentRequestCompleted">Callback that handles the result after setting the tournament to its playing phase</param>
    public void SetTournamentPlaying(string tournamentId, TournamentSetPlaying tournamentRequestCompleted = null)
    {
        string scriptName = "/tournament/SetPlayingStatus";
        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", tournamentId);

        string jsonScriptData = JsonWriter.Serialize(data);

        SuccessCallback success = (response, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(true);

        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            tournamentRequestCompleted?.Invoke(false);
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Posts the result for each phase in the ongoing tournament, in case all players in the bracket disconnect. the bots will take priority on after calculating points, this is, the first finisher will always be a bot.
    /// </summary>
    /// <param name="tournamentId">Tournament ID</param>
    /// <param name="score">Metric to be used for calculating points, most likely it will be the final place per phase in the tournament</param>
    /// <param name="winnersNpcs"> In case the player is a spectator, this parameter will be used for giving reward to the respective bot, so the bet will have a valid winner</param>
    public void PostTournamentScore(string tournamentId, int score, List<NPCData> winnersNpcs = null)
    {

        string scriptName = "tournament/PostTournamentScore";

        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", tournamentId);
        data.Add("score", score);
        data.Add("botWinners", winnersNpcs);
        string jsonScriptData = JsonWriter.Serialize(data);

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            Debug.LogError($"Cloud Code script FAILED: {jsonError}");
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , null
           , null);
    }

    /// <summary>
    /// Updates the spectator pool status on the server
    /// </summary>
    /// <param name="operation">Operation to perform in the server, could be to addd a new spectator to list or remove the player from it</param>
    /// <param name="wasPlayer">In case the player wants to become a spectator, the flag will prevent from firing the spectator events</param>
    /// <param name="updateSpectatorResult">Callback that handles the result after processing the status update for the spectator pool</param>
    public void UpdateSpectatorsAmount(string operation = "add", bool wasPlayer = false, int round = 0, UpdateSpectatorResult updateSpectatorResult = null)
    {

        string scriptName = "tournament/UpdateSpectatorsAmount";

        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", onlineManager.TournamentManager.GetTournamentData().CurrentTournamentId);
        data.Add("operation", operation);
        data.Add("wasPlayer", wasPlayer);
        data.Add("round", round);

        string jsonScriptData = JsonWriter.Serialize(data);

        SuccessCallback success = (response, cbObject) =>
        {
            updateSpectatorResult?.Invoke();
        };

        FailureCallback failure = (status, reasonCode, jsonError, cbObject) =>
        {
            Debug.LogError($"Cloud Code script FAILED: {jsonError}");
        };

        brainCloudWrapper.ScriptService.RunScript(scriptName
           , jsonScriptData
           , success
           , failure);
    }

    /// <summary>
    /// Callback triggered after recieving the result from the server after posting the tournament score
    /// </summary>
    /// <param name="response">JSON response</param>
    /// <param name="cbObject">callback object for the request</param>
    /// /// <param name="tournamentRequestCompleted">Callback that handles the result after receiving a tournament RTT message from the server</param>
    private void HandlePostTournamentSuccess(string response, object cbObject, TournamentStatusRequestResult tournamentRequestCompleted = null)
    {
        string profileId = brainCloudWrapper.GetStoredProfileId();

        var responseData = JsonReader.Deserialize<Dictionary<string, object>>(response);
        if (responseData.ContainsKey("data"))
        {
            var data = (Dictionary<string, object>)responseData["data"];
            object success = data["success"];
        }
    }

    /// <summary>
    /// Prepares the tournament tracks for the next round, so the tracks will be precalculated on the server thus ensuring syncronization between clients
    /// </summary>
    /// <param name="tournamentId">Tournament ID</param>
    /// <param name="tournamentPhase">Indicates the next round index so the server can create the track for that round</param>
    public void PrepareTournament(string tournamentId, int tournamentPhase)
    {

        string scriptName = "tournament/PrepareTournament";
        var data = new Dictionary<string, object>();
        data.Add("leaderboardId", tournamentId);
        data.Add("advanceTournament", true);
        data.Add("tournamentPhase", tournamentPhase);
        string jsonScriptData = JsonWriter.Serialize(data);

        brainCloudWrapper.ScriptService.RunScript(scriptName
            , jsonScriptData
            , null
            , null);
    }

    /// <summary>
    /// Updates the leaderboards with the ranked leaderboard info, local data and some metatada for the server to update some useful information
    /// </summary>
    /// <param name="requestAllPlayerInfoResult">Callback that handles the result after requesting all player relevant information</param>
    public void RequestAllServerInfo(RequestAllPlayerInfoResult requestAllPlayerInfoResult)
    {

        SuccessCallback success = (response, cbObject) =>
        {
            int rankedRating = 0;
            int rankedIndex = 0;
            List<RankData> rankedLeagues = new List<RankData>();
            string activePlaygroundGameMode = "";
            var playerInfo = GetDataFromJSONResponse(response, new string[] { "data", "response", "data" });
            if (playerInfo != null)
            {
                if (playerInfo.TryGetValue("rankedRating", out var rankedRatingRaw))
                {
                    rankedRating = (int)rankedRatingRaw;
                }

                if (playerInfo.TryGetValue("rankedLeagueIndex", out var rankedLeagueIndex))
                {
                    rankedIndex = (int)rankedLeagueIndex;
                }

                if (playerInfo.TryGetValue("activePlaygroundGameMode", out var activePlaygroundGameModeValue))
                {
                    activePlaygroundGameMode = (string)activePlaygroundGameModeValue;
                }

                if (playerInfo.TryGetValue("rankedLeagues", out var rankedLeaguesRaw))
                {
                    if (rankedLeaguesRaw is Array rankingArr)
                    {
                        int rankedLeagueData = 0;
                        foreach (Dictionary<string, object> league in rankingArr)
                        {
                            RankData leagueData = new RankData();
                            if (league.TryGetValue("minRating", out var minValue))
                            {
                                leagueData.MinRating = (int)minValue;
                            }
                            if (league.TryGetValue("maxRating", out var maxValue))
                            {
                                leagueData.MaxRating = (int)maxValue;
                            }
                            rankedLeagues.Add(leagueData);
                            rankedLeagueData++;
                        }
                    }
                }
            }

            requestAllPlayerInfoResult?.Invoke(true, rankedLeagues, rankedRating, rankedIndex, activePlaygroundGameMode);
        };

        FailureCallback failure = (status, code, error, cbObject) =>
        {
            requestAllPlayerInfoResult?.Invoke(false, null, -1, -1, "");
        };

        //The user of this Service has the responsibility to ensure that jsonData contains all required data for their script.

        string jsonData = "";

        brainCloudWrapper.ScriptService.RunScript("server/RequestAllServerInfo", jsonData, success, failure);
    }

    /// <summary>
    /// Updates all the tournament information related to a match with the server so it can update the leaderboards per round and check if the tournament ended
    /// </summary>
    /// <param name="matchJSONData">JSON with the respective race metrics</param>
    /// <param name="calculateRankedRatingCompleted">Callback that handles the result after requesting to post to this match results</param>
    public void PostRankedMatchResult(string matchJSONData, PostRankedMatchResultsResult calculateRankedRatingCompleted)
    {
        SuccessCallback success = (response, cbObject) =>
        {
            int rankedRating = onlineManager.OnlineRatingManager.RankedRating;
            int rankedIndex = onlineManager.OnlineRatingManager.RankedLeagueIndex;
            int previousRankedRating = onlineManager.OnlineRatingManager.PreviousRankedRating;
            int previousRankedIndex = onlineManager.OnlineRatingManager.PreviousRankedLeagueIndex;
            var playerInfo = GetDataFromJSONResponse(response, new string[] { "data", "response", "data" });
            if (playerInfo != null)
            {
                if (playerInfo.TryGetValue("rankedRating", out var rankedRatingRaw))
                {
                    rankedRating = (int)rankedRatingRaw;
                }

                if (playerInfo.TryGetValue("rankedLeagueIndex", out var rankedLeagueIndex))
                {
                    rankedIndex = (int)rankedLeagueIndex;
                }

                if (playerInfo.TryGetValue("previousRankedRating", out var previousRankedRatingRaw))
                {
                    previousRankedRating = (int)previousRankedRatingRaw;
                }

                if (playerInfo.TryGetValue("previousRankedLeagueIndex", out var previousRankedLeagueIndex))
                {
                    previousRankedIndex = (int)previousRankedLeagueIndex;
                }
            }
            calculateRankedRatingCompleted?.Invoke(true, rankedRating, rankedIndex, previousRankedRating, previousRankedIndex);
        };

        FailureCallback failure = (status, code, error, cbObject) =>
        {
            Debug.LogError($"Error while posting ranked match results");
            calculateRankedRatingCompleted?.Invoke(false, -1, -1, -1, -1);
        };

        brainCloudWrapper.ScriptService.RunScript("server/ranked/PostRankedMatchResults", matchJSONData, success, failure);
    }

    /// <summary>
    /// Uploads the file to Brain cloud
    /// <param name="fileName">The file name.</param>
    /// <param name="bytes">The file content.</param>
    /// </summary>
    public void UploadLogFile(string fileName, byte[] bytes)
    {
        FailureCallback failCallback = (status, code, error, cbObject) =>
        {
            Debug.LogError("Failed to upload log: " + error);
        };

        string cloudPath = "/logs/";
        bool sync = true;
        bool overwrite = true;

        void SuccessCallback(string response, object cbObject)
        {
            Debug.Log("Successfully uploaded " + fileName + " to cloud.");
        }

        brainCloudWrapper.FileService.UploadFileFromMemory(cloudPath, fileName, sync, overwrite, bytes, null, null);
    }

    public void MoveLogFiles()
    {
        string scriptName = $"MoveLogs";

        var data = new Dictionary<string, object>();

        string jsonScriptData = JsonWriter.Serialize(data);

        brainCloudWrapper.ScriptService.RunScript(scriptName, jsonScriptData, null, null);
    }

}
