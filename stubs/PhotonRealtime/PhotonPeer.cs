// Stand-in for ExitGames.Client.Photon's peer layer (PhotonPeer, EventData, SendOptions, status codes): nothing is dialled; the in-process master server feeds the peer's listener.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
        Tcp = 1,
        WebSocket = 4,
        WebSocketSecure = 5
    }

    public enum DebugLevel : byte
    {
        OFF = 0,
        ERROR = 1,
        WARNING = 2,
        INFO = 3,
        ALL = 5
    }

    public enum StatusCode
    {
        SecurityExceptionOnConnect = 1022,
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
        Exception = 1026,
        SendError = 1030,
        ExceptionOnReceive = 1039,
        TimeoutDisconnect = 1040,
        DisconnectByServerTimeout = 1041,
        DisconnectByServerUserLimit = 1042,
        DisconnectByServerLogic = 1043,
        DisconnectByServerReasonUnknown = 1044,
        EncryptionEstablished = 1048,
        EncryptionFailedToEstablish = 1049,
        ServerAddressInvalid = 1050,
        DnsExceptionOnConnect = 1051
    }

    public enum DeliveryMode
    {
        Unreliable = 0,
        Reliable = 1,
        UnreliableUnsequenced = 2,
        ReliableUnsequenced = 3
    }

    public struct SendOptions
    {
        public static readonly SendOptions SendReliable = new SendOptions { Reliability = true };
        public static readonly SendOptions SendUnreliable = new SendOptions { Reliability = false };

        public DeliveryMode DeliveryMode;
        public bool Encrypt;
        public byte Channel;

        public bool Reliability
        {
            get { return DeliveryMode == DeliveryMode.Reliable; }
            set { DeliveryMode = value ? DeliveryMode.Reliable : DeliveryMode.Unreliable; }
        }
    }

    /// <summary>An event that the server sent: its code and parameters (sender under 254, custom content under 245).</summary>
    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
        public byte SenderKey = 254;
        public byte CustomDataKey = 245;

        public object this[byte key]
        {
            get
            {
                Parameters.TryGetValue(key, out object value);
                return value;
            }
            set { Parameters[key] = value; }
        }

        public int Sender => this[SenderKey] is int sender ? sender : -1;

        public object CustomData => this[CustomDataKey];

        public override string ToString() => "Event " + Code + " from " + Sender;
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);

        void OnStatusChanged(StatusCode statusCode);

        void OnEvent(EventData photonEvent);
    }

    /// <summary>The connection to a server. In process there is no socket: the settings are kept, round trips take no time.</summary>
    public class PhotonPeer
    {
        private static readonly long startTicks = Environment.TickCount64;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocol)
        {
            Listener = listener;
            TransportProtocol = protocol;
        }

        public IPhotonPeerListener Listener { get; }

        public ConnectionProtocol TransportProtocol { get; set; }

        public ConnectionProtocol UsedProtocol => TransportProtocol;

        public DebugLevel DebugOut { get; set; } = DebugLevel.ERROR;

        public int SentCountAllowance { get; set; } = 7;

        public int DisconnectTimeout { get; set; } = 10000;

        public int TimePingInterval { get; set; } = 1000;

        public int RoundTripTime => 0;

        public int RoundTripTimeVariance => 0;

        public int ServerTimeInMilliSeconds => (int)(Environment.TickCount64 - startTicks);
    }
}
