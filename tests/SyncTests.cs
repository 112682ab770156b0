/*
 * Round-trips SyncArgs records keyed by a byte, both alone and inside JoinArgs. Also checks what
 * an unregistered key does and what returning a SyncArgs does to its records. WithRecords builds
 * one position record, then one health record per key given. AssertRecords expects exactly that
 * position-then-health pair carrying the written values.
 */
using TorlaNex.Networking.Messages.GoBoom;
using TorlaNex.Utilities;
using TorlaNex.Utilities.NetMessage;
using TorlaNex.Utilities.NetMessage.Interpreters;
using Xunit;

public class SyncTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these registrations run again before every
    /// test.
    /// </summary>
    public SyncTests()
    {
        SyncArgs.AddHandle<Vector2>((byte)SyncDataType.position);
        SyncArgs.AddHandle<NInt32>((byte)SyncDataType.Health);
    }

    static SyncArgs WithRecords(params byte[] healthKeys)
    {
        var sync = ObjectPool<SyncArgs>.Get();
        var position = ObjectPool<SyncData<Vector2>>.Get();
        position.Key = (byte)SyncDataType.position;
        position.Value.x = 1.5f;
        position.Value.y = -2;
        sync.Data.Add(position);
        foreach (var key in healthKeys)
        {
            var health = ObjectPool<SyncData<NInt32>>.Get();
            health.Key = key;
            health.Value.value = 75;
            sync.Data.Add(health);
        }
        return sync;
    }

    static void AssertRecords(SyncArgs received)
    {
        Assert.Equal(2, received.Data.Count);
        var position = Assert.IsType<SyncData<Vector2>>(received.Data[0]);
        Assert.Equal((byte)SyncDataType.position, position.Key);
        Assert.Equal(1.5f, position.Value.x);
        Assert.Equal(-2, position.Value.y);
        var health = Assert.IsType<SyncData<NInt32>>(received.Data[1]);
        Assert.Equal((byte)SyncDataType.Health, health.Key);
        Assert.Equal(75, health.Value.value);
    }

    [Fact]
    public void SyncArgsRoundTrip()
    {
        AssertRecords(MessageTests.RoundTrip(WithRecords((byte)SyncDataType.Health)));
    }

    [Fact]
    public void JoinArgsCarriesSyncRecords()
    {
        var join = ObjectPool<JoinArgs>.Get();
        join.args = WithRecords((byte)SyncDataType.Health);

        AssertRecords(MessageTests.RoundTrip(join).args);
    }

    [Fact]
    public void UnregisteredKeyStopsTheParse()
    {
        // Only the position record before the unregistered key 200 comes back, and the health
        // record after it is not added either.
        var received = MessageTests.RoundTrip(WithRecords(200, (byte)SyncDataType.Health));

        var position = Assert.Single(received.Data);
        Assert.Equal((byte)SyncDataType.position, position.Key);
    }

    [Fact]
    public void ReturningSyncArgsDisposesItsRecords()
    {
        var sync = WithRecords((byte)SyncDataType.Health);
        // The records are copied out first because returning sync empties Data.
        var records = sync.Data.ToArray();
        ObjectPool<SyncArgs>.Return(sync);

        Assert.Empty(sync.Data);
        // isPooled shows each record went back to its own pool along with the SyncArgs.
        Assert.All(records, record => Assert.True(((TypeConfiguration)record).isPooled));
    }

    [Fact]
    public void SyncArgsTakenAgainLeavesAnotherUsersRawAlone()
    {
        var sync = ObjectPool<SyncArgs>.Get();
        ObjectPool<SyncArgs>.Return(sync);
        var raw = ObjectPool<NRaw>.Get();
        ObjectPool<SyncArgs>.Get();

        // raw was never returned, so Get could hand it out again only if taking the SyncArgs again
        // had pushed it into the NRaw pool.
        Assert.NotSame(raw, ObjectPool<NRaw>.Get());
    }
}
