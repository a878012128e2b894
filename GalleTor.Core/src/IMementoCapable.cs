namespace GalleTor.Core
{
    /// <summary>
    /// An object whose state can be saved to and restored from a Properties object.
    /// </summary>
    public interface IMementoCapable
    {
        Properties CreateMemento();

        void SetMemento(Properties properties);
    }
}
