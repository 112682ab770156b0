namespace TorlaNex.Utilities
{
    /// <summary>
    /// Told by ObjectPool when it hands the instance out and when it takes it back.
    /// </summary>
    public interface IPooledObject
    {
        void OnPoppedFromPool();
        void OnPushedToPool();
    }
}
