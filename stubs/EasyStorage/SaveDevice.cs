// Stands in for the EasyStorage library: EasyStorage.SaveDevice.

using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace EasyStorage
{
    /// <summary>
    /// Saves and loads files on a storage device chosen through the Guide. The files are real
    /// files in Folder.
    /// </summary>
    public class SaveDevice : GameComponent
    {
        private StorageDevice device;

        public SaveDevice(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Where files go: a "saves" folder in the program's folder unless a test points it
        /// elsewhere. Terminal.Reset leaves it alone.
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "saves");

        /// <summary>
        /// False until PromptForDevice has chosen a connected device.
        /// </summary>
        public bool HasValidStorageDevice
        {
            get { return device != null && device.IsConnected; }
        }

        /// <summary>
        /// Asks the Guide for a device; here it is chosen before this returns.
        /// </summary>
        public void PromptForDevice()
        {
            Guide.BeginShowStorageDeviceSelector(DeviceSelected, null);
        }

        public bool FileExists(string fileName)
        {
            CheckDevice();
            return File.Exists(Path.Combine(Folder, fileName));
        }

        /// <summary>
        /// Creates or replaces the file and lets write fill it.
        /// </summary>
        public void Save(string fileName, Action<Stream> write)
        {
            CheckDevice();
            Directory.CreateDirectory(Folder);
            using (FileStream stream = new FileStream(Path.Combine(Folder, fileName), FileMode.Create, FileAccess.Write))
            {
                write(stream);
            }
        }

        /// <summary>
        /// Lets read read the file; throws FileNotFoundException when it is missing.
        /// </summary>
        public void Load(string fileName, Action<Stream> read)
        {
            CheckDevice();
            string path = Path.Combine(Folder, fileName);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No saved file " + fileName + ".", path);
            }
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                read(stream);
            }
        }

        private void DeviceSelected(IAsyncResult result)
        {
            device = Guide.EndShowStorageDeviceSelector(result);
        }

        private void CheckDevice()
        {
            if (!HasValidStorageDevice)
            {
                throw new InvalidOperationException("No storage device has been chosen; call PromptForDevice first.");
            }
        }
    }
}
