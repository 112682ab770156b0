/*
 * Checks that each message type survives being written and read back, and that reading fails at
 * every truncated length. It also checks how pooled instances behave after they are returned.
 * Write sizes the buffer from byteSize and asserts that Empty fills it exactly. RoundTrip fills a
 * separate pooled instance from offset 0 and asserts that every byte was consumed.
 */
using System;
using TorlaNex.Networking.Messages.GoBoom;
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage;
using TorlaNex.Utilities.NetMessage.Interpreters;
using Xunit;

// The pools are static and shared, and some tests rely on what a pool hands out next.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MessageTests
{
    internal static ByteArr Write(TypeConfiguration sent)
    {
        var bytes = new ByteArr();
        bytes.SetLength(sent.byteSize);
        int i = 0;
        sent.Empty(bytes, ref i);
        // An equal end offset shows byteSize agrees with what Empty actually wrote.
        Assert.Equal(bytes.Length, i);
        return bytes;
    }

    /// <summary>
    /// Writes sent into bytes and reads them into another message from the pool, as a receiver
    /// would; sent stays out of the pool, so the two are different instances.
    /// </summary>
    internal static T RoundTrip<T>(T sent) where T : TypeConfiguration
    {
        var bytes = Write(sent);
        var received = ObjectPool<T>.Get();
        int i = 0;
        Assert.True(received.Fill(bytes, ref i));
        // Catches a Fill that returns true but leaves bytes unread.
        Assert.Equal(bytes.Length, i);
        return received;
    }

    [Fact]
    public void ConnectionArgsRoundTrip()
    {
        var sent = ObjectPool<ConnectionArgs>.Get();
        sent.ServerVersion = 3;
        // A non-ASCII character makes the name's UTF-8 byte count differ from its character count.
        sent.Name = "Zoë";
        // 513 does not fit in one byte, so this checks that the bytes beyond the first are
        // carried.
        sent.Character = 513;

        var received = RoundTrip(sent);
        Assert.Equal(3, received.ServerVersion);
        Assert.Equal("Zoë", received.Name);
        Assert.Equal(513, received.Character);
    }

    [Fact]
    public void LobbyArgsKeepsDateAndKind()
    {
        var sent = ObjectPool<LobbyArgs>.Get();
        var date = new DateTime(2026, 12, 13, 22, 45, 39, DateTimeKind.Utc);
        sent.CloseDate = date;

        var received = RoundTrip(sent).CloseDate;
        Assert.Equal(date, received);
        // DateTime equality compares ticks only, so Kind needs its own assert.
        Assert.Equal(DateTimeKind.Utc, received.Kind);
    }

    [Fact]
    public void BomberArgsRoundTrip()
    {
        var sent = ObjectPool<BomberArgs>.Get();
        sent.Seed = -123456;
        sent.SeedOffset = 7;
        sent.Region = 2;
        // These items are created directly rather than taken from the pool.
        sent.Staggers.value.Add(new NFloat(0.25f));
        sent.Staggers.value.Add(new NFloat(-1.5f));

        var received = RoundTrip(sent);
        Assert.Equal(-123456, received.Seed);
        Assert.Equal(7, received.SeedOffset);
        Assert.Equal(2, received.Region);
        // ConvertAll pulls out the floats so the list compares by value and in order.
        Assert.Equal(new[] { 0.25f, -1.5f }, received.Staggers.value.ConvertAll(s => s.value));
    }

    [Fact]
    public void DieArgsRoundTrip()
    {
        var sent = ObjectPool<DieArgs>.Get();
        sent.origin.x = 1;
        sent.destination.y = -4.5f;
        sent.Type = "bomb";
        sent.Source = Guid.NewGuid();

        var received = RoundTrip(sent);
        Assert.Equal(1, received.origin.x);
        Assert.Equal(-4.5f, received.destination.y);
        Assert.Equal("bomb", received.Type);
        Assert.Equal(sent.Source, received.Source);
    }

    [Fact]
    public void DischargeArgsRoundTrip()
    {
        var sent = ObjectPool<DischargeArgs>.Get();
        sent.pos.x = 2;
        sent.Rampaging = true;

        var received = RoundTrip(sent);
        Assert.Equal(2, received.pos.x);
        Assert.True(received.Rampaging);
        // EventRange is never set on sent, so the 1 expected here comes from DischargeArgs itself
        // and not from this test.
        Assert.Equal(1, received.EventRange);
    }

    [Fact]
    public void PowerupArgsRoundTrip()
    {
        var sent = ObjectPool<PowerupArgs>.Get();
        sent.pos.y = 9;
        sent.Type = 4;
        sent.ID = 11;
        sent.Spawned = true;

        var received = RoundTrip(sent);
        Assert.Equal(9, received.pos.y);
        Assert.Equal(4, received.Type);
        Assert.Equal(11, received.ID);
        Assert.True(received.Spawned);
    }

    [Fact]
    public void RelayArgsRoundTrip()
    {
        var sent = ObjectPool<RelayArgs>.Get();
        sent.pos.x = 3;
        sent.path.value.Add(new NByte(5));
        // 200 is above 127, so this checks that the byte comes back without a sign change.
        sent.path.value.Add(new NByte(200));
        sent.Event = "kick";
        sent.Extra = "far";
        sent.MarkForRespawn = true;

        var received = RoundTrip(sent);
        Assert.Equal(3, received.pos.x);
        Assert.Equal(new byte[] { 5, 200 }, received.path.value.ConvertAll(b => b.value));
        Assert.Equal("kick", received.Event);
        Assert.Equal("far", received.Extra);
        Assert.True(received.MarkForRespawn);
    }

    [Fact]
    public void PositionArgsRoundTrip()
    {
        var sent = ObjectPool<PositionArgs>.Get();
        sent.pos.x = -7;
        sent.pos.y = 0.5f;
        sent.MoveNum = 42;

        var received = RoundTrip(sent);
        Assert.Equal(-7, received.pos.x);
        Assert.Equal(0.5f, received.pos.y);
        Assert.Equal(42, received.MoveNum);
    }

    [Fact]
    public void FillOnCutShortBytesReturnsFalse()
    {
        var die = ObjectPool<DieArgs>.Get();
        die.Type = "bomb";
        var relay = ObjectPool<RelayArgs>.Get();
        // The list item, strings and sync record add length prefixes and nested values for the
        // cuts to land inside.
        relay.path.value.Add(new NByte(1));
        relay.Extra = "x";
        var join = ObjectPool<JoinArgs>.Get();
        var health = ObjectPool<SyncData<NInt32>>.Get();
        join.args.Data.Add(health);

        AssertEveryCutFails(die);
        AssertEveryCutFails(relay);
        AssertEveryCutFails(join);
    }

    static void AssertEveryCutFails<T>(T sent) where T : TypeConfiguration
    {
        var bytes = Write(sent);
        int full = bytes.Length;
        // Tries every length short of full; e.g. for a 10-byte message, cuts of 0 through 9 bytes
        // must all fail.
        for (int length = 0; length < full; length++)
        {
            // Only Length shrinks; the array keeps its later bytes, but Read and the length checks
            // treat them as absent.
            bytes.SetLength(length);
            var received = ObjectPool<T>.Get();
            int i = 0;
            Assert.False(received.Fill(bytes, ref i), typeof(T).Name + " cut to " + length);
            // Returning the partly filled instance makes the next Get pop this same one from the
            // stack.
            ObjectPool<T>.Return(received);
        }
    }

    [Fact]
    public void ReadingAPooledVector2Throws()
    {
        var pos = ObjectPool<Vector2>.Get();
        pos.x = 1;
        ObjectPool<Vector2>.Return(pos);

        // Reading x from an instance that sits in the pool is expected to throw.
        Assert.Throws<Exception>(() => pos.x);
    }

    [Fact]
    public void MessageTakenAgainLeavesAnotherMessagesVector2Alone()
    {
        var die = ObjectPool<DieArgs>.Get();
        ObjectPool<DieArgs>.Return(die);
        var relay = ObjectPool<RelayArgs>.Get();
        relay.pos.x = 5;
        // Taking the DieArgs out of the pool again must leave relay's position untouched, which
        // the assert then reads.
        ObjectPool<DieArgs>.Get();

        Assert.Equal(5, relay.pos.x);
    }
}
