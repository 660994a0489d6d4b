using System;

[Serializable]
public struct PlayerChatMessage
{
    public string PlayerNickname;
    public string Message;
}
