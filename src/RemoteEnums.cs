using System;
using UnityEngine;

/// <summary>State values of a PhotonPeer. Part of the PhotonPeer.State.</summary>
public enum PeerState
{
    /// <summary>The connection is not yet initialized.</summary>
    Uninitialized,

    /// <summary>
    /// Uninitialized is implicitly 0. The rest are numbered explicitly, so reordering members keeps
    /// their values.
    /// </summary>
    PeerCreated = 1,

    /// <summary>The connection to the server is being established.</summary>
    Connecting = 2,

    Connected = 3,

    Queued = 4,

    Authenticated = 5,

    JoinedLobby = 6,

    /// <summary>The low level connection to the master server is being disconnected.</summary>
    DisconnectingFromMasterserver = 7,

    /// <summary>Establishing a connection to the game server.</summary>
    ConnectingToGameserver = 8,

    /// <summary>Connected to the game server and ready to send operations.</summary>
    ConnectedToGameserver = 9,
    Joining = 10,
    Joined = 11,

    /// <summary>Lower level transition while leaving a room.</summary>
    Leaving = 12,

    /// <summary>The low level connection to the game server is being disconnected.</summary>
    DisconnectingFromGameserver = 13,

    /// <summary>The low level connection to the master server is being established.</summary>
    ConnectingToMasterserver = 14,
    /// <summary>Low level state. To differentiate the connection comes from GS (intended) or from MS (error).</summary>
    ConnectedComingFromGameserver = 15,
    QueuedComingFromGameserver = 16,
    Disconnecting = 17,

    /// <summary>The low level connection is not usable and PUN is (also) no longer connected to the game server.</summary>
    Disconnected = 18,
    ConnectedToMaster = 19,
}

/// <summary>
/// Internal, so not visible outside this assembly.
/// </summary>
internal enum JoinType
{
    CreateGame,
    JoinGame,
    JoinRandomGame,
}

/// <summary>Used by serialization option OnSerializePhoton to define how often / regularly updates are sent.</summary>
public enum ViewSynchronization
{
    /// <summary>Turns off any view serialization to save bandwidth.</summary>
    Off,

    /// <summary>Sends only delta of serialization data (not the full each time), reliably.</summary>
    ReliableDeltaCompressed = 1,
    
    /// <summary>Send and go onward no matter whether the data is every received by the other players.</summary>
    Unreliable = 2,
}
/// <summary>
/// Values are implicit, 0 to 4 in declaration order. Inserting a member renumbers later ones and
/// changes any stored or sent number.
/// </summary>
public enum OnSerializeTransform
{
    OnlyPosition, // when only position changes...
    OnlyRotation, // when only rotation changes...
    OnlyScale, // when only scaling changes... this might be a super edge case
    PositionAndRotation, // when both position and rotation changes...
    All, // send it all
}

/// <summary>
/// Implicit values 0 to 2, so the same renumbering rule applies.
/// </summary>
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All,
}

/// <summary>Used in PhotonNetwork's RPC method.</summary>
public enum PhotonTargets
{
    /// <summary>Sends the RPC to everyone else and executes it immediately on this client. Player who join later will not execute this RPC.</summary>
    All,

    /// <summary>Sends the RPC to everyone else. This client does not execute the RPC. Player who join later will not execute this RPC.</summary>
    Others,

    /// <summary>Sends the RPC to MasterClient only. Careful: the MasterClient might disconnect before it executes and sends the buffered RPCs to the other players.</summary>
    MasterClient,

    /// <summary>Sends the RPC to everyone else and executes it immediately on this client. New players get the RPC when they join as it's buffered (until this client leaves).</summary>
    AllBuffered,

    /// <summary>Sends the RPC to everyone else. This client does not execute the RPC. New players get the RPC when they join as it's buffered (until this client leaves).</summary>
    OthersBuffered
}

/// <summary>
/// Values rise from 0 to 2 in declaration order.
/// </summary>
public enum PhotonLogLevel
{
    ErrorsOnly,

    Informational,

    Full,
}
/// <summary>
/// The codes are neither contiguous nor ascending, since Exception 1026 comes last. Casting any
/// other int gives an unnamed value.
/// </summary>
public enum DisconnectCause
{
    ExceptionOnConnect = 1023,

    TimeoutDisconnect = 1040,

    InternalReceiveException = 1039,
    DisconnectByServer = 1041,
    DisconnectByServerUserLimit = 1042,
    DisconnectByServerLogic = 1043,
   
    Exception = 1026,
}
