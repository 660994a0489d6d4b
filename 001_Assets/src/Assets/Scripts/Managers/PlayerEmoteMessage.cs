using System;

[Serializable]
public struct PlayerEmoteMessage
{
    public string PlayerNickname;
    public string EmoteID;
}
