public struct InputMode
{
    public string inputModeID;
    public InputContext Context;
    public string Layer;
}
