/*
 * Asset holding a word list, created from the ChatBox asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ProfanityWords", menuName = "ChatBox/ProfanityWords")]
public class ProfanityList : ScriptableObject
{
    public List<string> WordList;
}
