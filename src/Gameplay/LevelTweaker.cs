namespace RalneDor.Gameplay
{
    /// <summary>
    /// Picks each scenery tile's edge piece. A tileset row holds one kind of land; its column is a
    /// mask of the sides whose neighbour is at least as high (1 north, 2 east, 4 south, 8 west;
    /// off the map counts as high), so column 15 is a tile surrounded by land as high as itself.
    /// </summary>
    public class LevelTweaker
    {
        public static void SmoothLevel(byte[][] map, int w, int h)
        {
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int row = map[y][x] / 16;
                    int mask = 0;
                    if (IsAtLeast(map, w, h, x, y - 1, row)) mask |= 1;
                    if (IsAtLeast(map, w, h, x + 1, y, row)) mask |= 2;
                    if (IsAtLeast(map, w, h, x, y + 1, row)) mask |= 4;
                    if (IsAtLeast(map, w, h, x - 1, y, row)) mask |= 8;
                    map[y][x] = (byte)(row * 16 + mask);
                }
            }
        }

        private static bool IsAtLeast(byte[][] map, int w, int h, int x, int y, int row)
        {
            if (x < 0 || x >= w || y < 0 || y >= h)
                return true;
            return map[y][x] / 16 >= row;
        }
    }
}
