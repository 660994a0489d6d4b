// State of one of the four ports of a GameCube controller adapter
public class GameCubeAdapterState
{
    public static GameCubeAdapterState[] states = new GameCubeAdapterState[4];

    public int inputDeviceIndex = -1;
    public bool activateOnPlug;
}
