using System;

[Serializable]
public struct CharacterToPreload
{
    public int CharacterID;
}
