// Opens the ports of a GameCube controller adapter. No adapter can be reached from this build, so every port stays unplugged.
public static class GamecubeAdapterDriver
{
    public static void EnsureGamecubeAdapterDriver()
    {
        for (int i = 0; i < GameCubeAdapterState.states.Length; i++)
        {
            if (GameCubeAdapterState.states[i] == null)
            {
                GameCubeAdapterState.states[i] = new GameCubeAdapterState();
            }
        }
    }
}
