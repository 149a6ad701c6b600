/*
 * Declares two packing operations that take a save file name and file paths and return success as
 * a bool.
 */
using Mivinex.OfflineLesson.PackLib.model;

namespace Mivinex.OfflineLesson.PackLib.NewPack
{
    public interface IPack
    {
        bool Pack(string saveFileName, string newEduSaveFileName, string[] filePaths);
        bool PackNew(string saveFileName, string encrypt, string[] filePaths);
    }
}
