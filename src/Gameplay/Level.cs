using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// One island: its original three layers (scenery, atlanteans, items) and the working copy that
    /// play changes. Scenery tiles sit in tileset rows 8 (sea) to 14 (meteor), so a tile's height
    /// is its row less 8.
    /// </summary>
    public class Level
    {
        public enum LayerTypes { Scenery, People, Items }

        public string Id;
        public string NiceName;
        public int TutorialIdx = -1;
        public string MenuOptionName;
        public string[] IntroMsgs;
        /// <summary>
        /// -1 until the island has been scored.
        /// </summary>
        public int HighScore = -1;
        public int W = 16;
        public int H = 16;
        public Texture2D Tileset;
        public List<byte[][]> OriginalLayers = new List<byte[][]>();
        public List<byte[][]> Layers = new List<byte[][]>();

        public Level(string id, string niceName)
        {
            Id = id;
            NiceName = niceName;
        }

        /// <summary>
        /// Fresh layers from the original ones, with the scenery's edges smoothed.
        /// </summary>
        public void Init()
        {
            Layers.Clear();
            foreach (byte[][] original in OriginalLayers)
            {
                byte[][] layer = new byte[original.Length][];
                for (int y = 0; y < original.Length; y++)
                    layer[y] = (byte[])original[y].Clone();
                Layers.Add(layer);
            }
            LevelTweaker.SmoothLevel(Layers[0], W, H);
        }

        public int GetSceneryHeight(int x, int y)
        {
            return Layers[0][y][x] / 16 - 8;
        }

        /// <summary>
        /// True once no land but meteors remains.
        /// </summary>
        public bool IsOnlyMountainsLeft
        {
            get
            {
                for (int y = 0; y < H; y++)
                    for (int x = 0; x < W; x++)
                    {
                        int height = GetSceneryHeight(x, y);
                        if (height > 0 && height < 6)
                            return false;
                    }
                return true;
            }
        }

        /// <summary>
        /// Layer bytes are tileset tile ids. The sea's row holds the frames of the water, picked by
        /// the offset.
        /// </summary>
        public void RenderLayer(Gfx.Data gfx, LayerTypes layerType, int offset)
        {
            byte[][] layer = Layers[(int)layerType];
            for (int y = 0; y < H; y++)
            {
                for (int x = 0; x < W; x++)
                {
                    int tile = layer[y][x];
                    if (layerType == LayerTypes.Scenery && GetSceneryHeight(x, y) == 0)
                        tile = 8 * 16 + offset;
                    else if (tile == 0)
                        continue;

                    Rectangle source = new Rectangle((tile % 16) * 16, (tile / 16) * 16, 16, 16);
                    gfx.CurrentSprites.Batch.Draw(Tileset, new Vector2(x * 16, y * 16), source, Color.White);
                }
            }
        }
    }
}
