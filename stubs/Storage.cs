// Stand-in for XNA's storage device (Microsoft.Xna.Framework.Storage), which MonoGame does not have.
// A container is a real folder on this machine, one per title name, under the user's local data folder
// (XDG_DATA_HOME or ~/.local/share); TitleLocation is the folder the game runs from.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer { Path = Directory.CreateDirectory(System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames", titleName)).FullName };
        }
    }

    public class StorageContainer : IDisposable
    {
        public static string TitleLocation { get { return AppContext.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar); } }
        public string Path;
        public void Dispose() { }
    }
}
