namespace GalleTor.Core
{
    /// <summary>
    /// An object that reloads its texts after the resource culture changes.
    /// </summary>
    public interface ILacalizable
    {
        void Localize();
    }
}
