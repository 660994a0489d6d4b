/*
 * Component whose only content is an array of GameEntityRenderer references, which starts out
 * empty.
 */
using UnityEngine;

public class GameEntityEntityLightReciever : MonoBehaviour
{
    public GameEntityRenderer[] AffectedRenderers = new GameEntityRenderer[0];
}
