// Stands in for XNA 3.1: Microsoft.Xna.Framework.Content.ContentManager.

using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    /// <summary>
    /// Loads assets from files under RootDirectory, relative to the program's folder, and caches
    /// them by name: Texture2D from NAME.png (size only), SpriteFont from NAME.font (lines
    /// width=N and height=N), SoundEffect and Song from NAME.wav.
    /// </summary>
    public class ContentManager
    {
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        /// <summary>
        /// This stub takes no service provider, unlike XNA's ContentManager, whose constructors
        /// require one.
        /// </summary>
        public ContentManager()
        {
            RootDirectory = "";
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            if (assetName == null)
            {
                throw new ArgumentNullException(nameof(assetName));
            }
            object asset;
            if (loaded.TryGetValue(assetName, out asset))
            {
                if (asset is T cached)
                {
                    return cached;
                }
                throw new ContentLoadException("Error loading \"" + assetName + "\". It was already loaded as a " + asset.GetType().Name + ".");
            }

            // XNA reads compiled .xnb files through content readers. This stub reads raw .png,
            // .font and .wav files by extension and throws for any type other than these four.
            if (typeof(T) == typeof(Texture2D))
            {
                asset = LoadTexture(assetName);
            }
            else if (typeof(T) == typeof(SpriteFont))
            {
                asset = LoadFont(assetName);
            }
            else if (typeof(T) == typeof(SoundEffect))
            {
                // The WAVE header is checked, but the sound keeps only its short name; no samples
                // are loaded.
                ReadWave(assetName);
                asset = new SoundEffect(ShortName(assetName));
            }
            else if (typeof(T) == typeof(Song))
            {
                asset = new Song(ShortName(assetName), ReadWave(assetName));
            }
            else
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". Cannot load assets of type " + typeof(T).Name + ".");
            }
            loaded[assetName] = asset;
            return (T)asset;
        }

        private static string ShortName(string assetName)
        {
            return assetName.Substring(assetName.LastIndexOf('/') + 1);
        }

        private byte[] ReadAssetFile(string assetName, string extension)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName + extension);
            if (!File.Exists(path))
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            }
            return File.ReadAllBytes(path);
        }

        private Texture2D LoadTexture(string assetName)
        {
            byte[] data = ReadAssetFile(assetName, ".png");
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            bool valid = data.Length >= 24 && Encoding.ASCII.GetString(data, 12, 4) == "IHDR";
            for (int i = 0; valid && i < signature.Length; i++)
            {
                valid = data[i] == signature[i];
            }
            if (!valid)
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". Not a PNG file.");
            }
            // Only the name and the IHDR width and height reach the texture; no pixel data is
            // read.
            return new Texture2D(assetName, ReadBigEndian(data, 16), ReadBigEndian(data, 20));
        }

        private SpriteFont LoadFont(string assetName)
        {
            string text = Encoding.UTF8.GetString(ReadAssetFile(assetName, ".font"));
            int width = -1;
            int height = -1;
            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.Trim();
                int value;
                if (line.StartsWith("width=", StringComparison.Ordinal) &&
                    int.TryParse(line.Substring(6), NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    width = value;
                }
                else if (line.StartsWith("height=", StringComparison.Ordinal) &&
                    int.TryParse(line.Substring(7), NumberStyles.None, CultureInfo.InvariantCulture, out value))
                {
                    height = value;
                }
            }
            if (width < 0 || height < 0)
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". A font needs lines width=N and height=N.");
            }
            return new SpriteFont(width, height);
        }

        /// <summary>
        /// Reads the RIFF header of NAME.wav and gives the sound's length: data bytes / byte rate.
        /// </summary>
        private TimeSpan ReadWave(string assetName)
        {
            byte[] data = ReadAssetFile(assetName, ".wav");
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". Not a RIFF WAVE file.");
            }
            long byteRate = 0;
            long dataBytes = -1;
            long at = 12;
            while (at + 8 <= data.Length)
            {
                string chunk = Encoding.ASCII.GetString(data, (int)at, 4);
                long size = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan((int)at + 4));
                if (chunk == "fmt " && at + 20 <= data.Length)
                {
                    byteRate = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan((int)at + 16));
                }
                else if (chunk == "data")
                {
                    dataBytes = size;
                    break;
                }
                at += 8 + size + (size % 2);
            }
            if (byteRate <= 0 || dataBytes < 0)
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\". The WAVE file lacks a fmt or data chunk.");
            }
            return TimeSpan.FromTicks(dataBytes * TimeSpan.TicksPerSecond / byteRate);
        }

        private static int ReadBigEndian(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }
    }
}
