/*
 * Byte-coded disconnect reasons: values 0 to 7 run in sequence, and the last three are fixed at
 * 253, 254 and 255.
 */
namespace TorlaNex.Networking.Messages.GoBoom
{
    public enum DisconnectionType : byte
    {
        ServerVersion = 0,
        GameMalfunction,
        GameOver,
        GameTimer,
        EndingInstance,
        LoadTooSlow,
        OnlyOneLoading,
        OnlyOneInRoom,
        NoServerAvailable = 253,
        PlayerLeft = 254,
        TCPError = 255
    }
}
