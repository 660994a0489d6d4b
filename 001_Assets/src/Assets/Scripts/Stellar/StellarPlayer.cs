using System.Collections.Generic;
using Quantum;

/// <summary>A local player: its Quantum player index, nickname, settings and the characters it brings into the match</summary>
[System.Serializable]
public class StellarPlayer
{
    public int PlayerIndex;
    public string Nickname;
    public bool IsSpectator;
    public PlayerSettings PlayerSettings;
    public List<CharacterSpawnData> Characters = new List<CharacterSpawnData>();

    public static List<StellarPlayer> GetOnePlayerList(HashString characterID, int costume = 0)
    {
        StellarPlayer player = new StellarPlayer();
        player.AddCharacter(characterID, costume);
        return new List<StellarPlayer> { player };
    }

    public void SetNickname(string nickname)
    {
        Nickname = nickname;
    }

    public void AddCharacter(HashString characterID, int costume = 0, bool randomSelection = false)
    {
        CharacterSpawnData character = new CharacterSpawnData();
        character.CharacterID = characterID;
        character.Costume = costume;
        character.RandomSelection = randomSelection;
        Characters.Add(character);
    }

    public void SetSpawnOrder(int spawnOrder)
    {
        foreach (CharacterSpawnData character in Characters)
        {
            character.SpawnOrder = spawnOrder;
        }
    }
}
