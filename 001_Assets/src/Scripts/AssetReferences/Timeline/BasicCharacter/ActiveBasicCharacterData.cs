using UnityEngine;

/// <summary>
/// Sits on the object a timeline binds its basic character tracks to: which basic character the tracks animate
/// </summary>
public class ActiveBasicCharacterData : MonoBehaviour
{
    public GameObject ActiveCharacter;

    public BasicCharacterCustomAnimator GetBasicCharacterAnimator()
    {
        return ActiveCharacter.GetComponentInChildren<BasicCharacterCustomAnimator>();
    }
}
