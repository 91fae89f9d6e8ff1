namespace Encore.Utilities
{
    /// <summary>
    /// Creates instances of <typeparamref name="T"/>.
    /// </summary>
    public interface IFactory<T>
    {
        T Create();
    }
}
