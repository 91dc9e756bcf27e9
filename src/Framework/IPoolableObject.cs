namespace Framework
{
    /// <summary>
    /// An object that ObjectPool can hand out again; Reset clears it when it goes back.
    /// </summary>
    public interface IPoolableObject
    {
        void Reset();
    }
}
