// Stand-in for Quantum's PhotonServerSettings asset: the Photon connection settings and room time-to-live values.
using Photon.Realtime;
using UnityEngine;

namespace Quantum
{
    public class PhotonServerSettings : ScriptableObject
    {
        public AppSettings AppSettings = new AppSettings();

        public int PlayerTtlInSeconds;

        public int EmptyRoomTtlInSeconds;
    }
}
