// A controller on one port of the GameCube adapter (mapped like the Switch controller)
public class GameCubeController : StellarController
{
    public int StateIndex;

    public GameCubeController() : base()
    {
        DeviceType = InputDeviceType.SwitchController;

        OnInit();
    }
}
