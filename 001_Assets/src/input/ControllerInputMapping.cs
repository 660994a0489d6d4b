// ControllerInputMapping.cs
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct ControllerInputMapping
{
    [ArrayElementTitle("GameplayKey")]
    public List<GameplayControllerMapping> GameplayInputs;

    public MovementType MovementType;
    [ArrayElementTitle("Direction")] 
    public List<MovementControllerMapping> MovementInputs;
    
    [ArrayElementTitle("UIKey")]
    public List<UIControllerMapping> UIInputs;
    
    /// <summary>
    /// Returns the first entry whose GameplayKey equals the flag, scanning GameplayInputs in order,
    /// so with duplicate keys the earlier entry wins. GameplayInputs must not be null, or the
    /// foreach throws.
    /// </summary>
    public GameplayControllerMapping GetGameplayInput(Quantum.InputFlag inputFlag) {
        foreach (var input in GameplayInputs) {
            GameplayControllerMapping gam = input;
            if (gam.GameplayKey.Equals(inputFlag)) {
                return gam;
            }
        }
        // If nothing matches, including an empty list, a default-valued mapping comes back, which
        // callers cannot tell apart from a real entry that holds default values.
        return new GameplayControllerMapping();
    }
}
