/*
 * Holds one bubble style's four sprites; ItemBubbleHUD keeps one asset for new items and one for
 * current items.
 */
using Quantum;
using UnityEngine;
using UnityEngine.AddressableAssets;

[CreateAssetMenu(menuName = "ScriptableObjects/ItemIndicatorsData", fileName = "ItemIndicatorsData")]
public class ItemIndicatorUIData : ScriptableObject
{
    public Sprite IndicatorSprite;
    public Sprite IndicatorPattern;
    public Sprite IndicatorTail;
    public Sprite IndicatorStroke;
}
