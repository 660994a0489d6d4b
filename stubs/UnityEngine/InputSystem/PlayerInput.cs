// Stand-in for UnityEngine.InputSystem.PlayerInput: a player's index, control scheme and paired devices, kept as set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        private static readonly List<PlayerInput> players = new List<PlayerInput>();

        private readonly List<InputDevice> pairedDevices = new List<InputDevice>();

        static PlayerInput()
        {
            EngineHost.Resetting += players.Clear;
        }

        public static IReadOnlyList<PlayerInput> all => players;

        public int playerIndex => players.IndexOf(this);

        public string defaultControlScheme { get; set; }

        public string currentControlScheme { get; private set; }

        public bool neverAutoSwitchControlSchemes { get; set; }

        public IReadOnlyList<InputDevice> devices => pairedDevices;

        public static PlayerInput GetPlayerByIndex(int playerIndex) => playerIndex >= 0 && playerIndex < players.Count ? players[playerIndex] : null;

        public bool SwitchCurrentControlScheme(params InputDevice[] devices) => SwitchCurrentControlScheme(currentControlScheme ?? defaultControlScheme, devices);

        public bool SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices)
        {
            currentControlScheme = controlScheme;
            pairedDevices.Clear();
            pairedDevices.AddRange(devices.Where(d => d != null));
            return true;
        }

        private void OnEnable()
        {
            if (!players.Contains(this))
            {
                players.Add(this);
            }
            currentControlScheme = currentControlScheme ?? defaultControlScheme;
        }

        private void OnDisable() => players.Remove(this);
    }
}
