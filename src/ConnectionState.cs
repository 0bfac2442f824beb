using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>States of a PhotonPeer connection.</summary>
public enum ConnectionState
{
    /// <summary>The connection is not yet initialized.</summary>
    Disconnected,

    /// <summary>The connection to the server is being established.</summary>
    Connecting,

    /// <summary>The peer is connected to the server, which makes communication possible. Operations are being exchanged.</summary>
    Connected,

    /// <summary>The peer becomes disconnected, from requested or unexpected causes. It can take a while until 100% disconnected.</summary>
    Disconnecting,

    /// <summary>The connection is established and the application is being initialized.</summary>
    InitializingApplication,
}
