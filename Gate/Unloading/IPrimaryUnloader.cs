/*
 * Contract for the channel that is always present: files are copied or moved into its output
 * folder under a given name, optionally under a subfolder.
 */
namespace beltatra.Gate.Unloading
{
    /// <summary>
    /// Интерфейс выгрузчика, присутсвует всегда
    /// </summary>
    public interface IPrimaryUnloader
    {
        bool IsEnabled { get; }
        bool Init();
        void Close();
        void Copy(string filename, string sourceFilename);
        void Copy(string filename, string subfolder, string sourceFilename);
        void Move(string filename, string sourceFilename);
    }
}
