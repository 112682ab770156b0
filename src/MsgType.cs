/*
 * Byte identifiers for message kinds, numbered 0 to 18 with no gaps; a blank line separates 0 to 5
 * from 6 to 18. Every value is written out, so reordering the lines does not change what goes on
 * the wire.
 */
namespace TorlaNex.Networking.Messages.GoBoom
{
    public enum MsgType : byte
    {
        ServerTime = 0,
        SetSessionId = 1,
        Ping = 2,
        LogMessage = 3,
        ConnectionReady = 4,
        LobbyArgs = 5,

        JoinGame = 6,
        SetArenaSeed = 7,
        LoadProgress = 8,
        Ready = 9,
        BeginGame = 10,
        SyncVar = 11,
        RelayEvent = 12,
        Discharge = 13,
        PowerupBox = 14,
        Bomber = 15,
        Die = 16,
        Disconnect = 17,
        Win = 18
    }
}
