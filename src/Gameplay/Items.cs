using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RalneDor.Data;
using RalneDor.Gfx;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// The island's trees, rafts and boats, at pixel positions. Trees whose land went under turn
    /// into rafts in the turn's items stage.
    /// </summary>
    public class Items
    {
        private const int changeTime = 30;

        private List<Item> items = new List<Item>();
        private Level level;
        private Osd osd;
        private Texture2D texRescued;
        private int changeTimer;

        public Items(Assets assets, Osd osd, AudioMngr audio)
        {
            this.osd = osd;
            texRescued = assets.Tex("gameicon_rescue_00");
        }

        public void Init(Level level)
        {
            this.level = level;
            items.Clear();
            for (int y = 0; y < level.H; y++)
                for (int x = 0; x < level.W; x++)
                    if (level.Layers[2][y][x] != 0)
                        items.Add(new Item(x * 16, y * 16, (Item.ItemTypes)level.Layers[2][y][x]));
        }

        private Item Find(int x, int y)
        {
            return items.Find(item => item.X == x && item.Y == y);
        }

        public Item.ItemTypes GetItemAt(int x, int y)
        {
            Item item = Find(x, y);
            return (item == null) ? Item.ItemTypes.None : item.Type;
        }

        /// <summary>
        /// A raft or boat with room left.
        /// </summary>
        public bool CanRescue(int x, int y)
        {
            Item item = Find(x, y);
            return item != null && item.Aboard.Count < item.Capacity;
        }

        public void RecordDestroyedLand(int x, int y)
        {
            Item item = Find(x, y);
            if (item != null && item.Type == Item.ItemTypes.Tree)
                item.IsChanging = true;
        }

        public void RecordRescue(int x, int y, int type)
        {
            Find(x, y).Aboard.Add(type);
        }

        /// <summary>
        /// A meteor destroys the item, and the score loses the worth of all aboard.
        /// </summary>
        public void DestroyItemAt(int x, int y)
        {
            Item item = Find(x, y);
            if (item == null)
                return;

            foreach (int type in item.Aboard)
                osd.ScoreLoss(type);
            items.Remove(item);
        }

        /// <summary>
        /// Answers whether the items stage has anything to do this turn.
        /// </summary>
        public bool PrepareItemsIfNeeded(Population population)
        {
            changeTimer = 0;
            return items.Exists(item => item.IsChanging);
        }

        /// <summary>
        /// The marked trees shake for a moment, then become rafts; true when done.
        /// </summary>
        public bool Update(bool isActive, Population population, Tutorial tutorial)
        {
            changeTimer++;
            if (!isActive || (changeTimer < changeTime && !tutorial.ShouldSkip(Tutorial.Skips.Items)))
                return false;

            foreach (Item item in items)
            {
                if (item.IsChanging)
                {
                    item.IsChanging = false;
                    item.Type = Item.ItemTypes.Raft;
                }
            }
            return true;
        }

        public void Render(Gfx.Data gfx)
        {
            foreach (Item item in items)
            {
                int shake = (item.IsChanging && changeTimer % 4 < 2) ? 1 : 0;
                Rectangle source = new Rectangle((int)item.Type * 16, 0, 16, 16);
                gfx.CurrentSprites.Batch.Draw(level.Tileset, new Vector2(item.X + shake, item.Y), source, Color.White);

                // One 8x8 icon per atlantean aboard, in the tile's corners, picked by type.
                for (int i = 0; i < item.Aboard.Count; i++)
                {
                    Rectangle icon = new Rectangle(item.Aboard[i] * 8, 0, 8, 8);
                    gfx.CurrentSprites.Batch.Draw(texRescued, new Vector2(item.X + (i % 2) * 8, item.Y + (i / 2) * 8), icon, Color.White);
                }
            }
        }
    }
}
