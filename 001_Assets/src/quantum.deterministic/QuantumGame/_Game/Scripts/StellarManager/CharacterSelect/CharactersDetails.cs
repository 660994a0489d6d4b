using System.Collections.Generic;
using UnityEngine;

/// <summary>Every playable character's details</summary>
public class CharactersDetails : ScriptableObject
{
    public List<CharacterDetails> Characters;

    public CharacterDetails GetCharacterDetails(int characterID)
    {
        return Characters.Find(x => x.CharacterID.Hash == characterID);
    }
}
