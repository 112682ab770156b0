/*
 * Registers two sync record kinds, then builds three pooled messages and writes each behind a
 * one-byte type tag. The bytes go straight to a receiving switch, which reads the message back by
 * that tag and prints it. Send sizes the buffer as the tag plus the message's byteSize and writes
 * from offset 1. Read fills a fresh pooled instance from offset 1, and Receive returns that
 * instance after printing.
 */
using System;
using TorlaNex.Networking.Messages.GoBoom;
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage;
using TorlaNex.Utilities.NetMessage.Interpreters;

/// <summary>
/// Plays a game's client and server in one process: each message goes through bytes behind its
/// MsgType byte, and the other side reads it back by that byte.
/// </summary>
class Program
{
    static void Main()
    {
        // Ties each key byte to the value type read for it, so Receive can rebuild the SyncVar
        // records by key.
        SyncArgs.AddHandle<Vector2>((byte)SyncDataType.position);
        SyncArgs.AddHandle<NInt32>((byte)SyncDataType.Health);

        var hello = ObjectPool<ConnectionArgs>.Get();
        hello.ServerVersion = 1;
        hello.Name = "Ada";
        hello.Character = 3;
        Send(MsgType.ConnectionReady, hello);

        var die = ObjectPool<DieArgs>.Get();
        die.origin.x = 2;
        die.destination.y = 5;
        die.Type = "bomb";
        Send(MsgType.Die, die);

        var sync = ObjectPool<SyncArgs>.Get();
        var position = ObjectPool<SyncData<Vector2>>.Get();
        position.Key = (byte)SyncDataType.position;
        position.Value.x = 1.5f;
        position.Value.y = 4;
        sync.Data.Add(position);
        var health = ObjectPool<SyncData<NInt32>>.Get();
        health.Key = (byte)SyncDataType.Health;
        health.Value.value = 75;
        sync.Data.Add(health);
        Send(MsgType.SyncVar, sync);
    }

    static void Send<T>(MsgType type, T message) where T : TypeConfiguration
    {
        var bytes = new ByteArr();
        // One byte for the MsgType tag plus the message's own size; e.g. a message of 20 bytes
        // needs 21.
        bytes.SetLength(1 + message.byteSize);
        bytes[0] = (byte)type;
        int i = 1;
        message.Empty(bytes, ref i);
        Receive(bytes);
        // The sent instance goes back to its pool only after Receive has finished, so the copy
        // Read takes from the pool is a different instance.
        ObjectPool<T>.Return(message);
    }

    static void Receive(ByteArr bytes)
    {
        switch ((MsgType)bytes[0])
        {
            case MsgType.ConnectionReady:
                var hello = Read<ConnectionArgs>(bytes);
                Console.WriteLine("ConnectionReady: {0}, version {1}, character {2}", hello.Name, hello.ServerVersion, hello.Character);
                ObjectPool<ConnectionArgs>.Return(hello);
                break;
            case MsgType.Die:
                var die = Read<DieArgs>(bytes);
                Console.WriteLine("Die: {0} from {1} to {2}", die.Type, die.origin, die.destination);
                ObjectPool<DieArgs>.Return(die);
                break;
            case MsgType.SyncVar:
                var sync = Read<SyncArgs>(bytes);
                // Health records print the int held inside NInt32, and other records print their
                // value as is.
                foreach (var record in sync.Data)
                    Console.WriteLine("SyncVar: {0} = {1}", (SyncDataType)record.Key, record.value is NInt32 number ? number.value : record.value);
                ObjectPool<SyncArgs>.Return(sync);
                break;
        }
    }

    static T Read<T>(ByteArr bytes) where T : TypeConfiguration
    {
        var message = ObjectPool<T>.Get();
        // Starts past the tag byte that Receive already switched on.
        int i = 1;
        message.Fill(bytes, ref i);
        return message;
    }
}
