using UnityEngine;

public class RulesetsManager : MonoBehaviour
{
    //File holding the rules tied to clarifying offline multiplayer rules
    public DefaultMatchRules DefaultMatchRulesFile;
    [HideInInspector]
    public DefaultMatchRules DefaultMatchRules;

    public void Initialize()
    {
        DefaultMatchRules = Instantiate(DefaultMatchRulesFile);
    }
}
