/*
 * Registers a fixed set of textures with Assets through LoadTexture, each call pairing a lookup
 * key with a content path.
 */
namespace RalneDor.Gfx
{
    public class Preload
    {
        public static void Textures(Data gfx, Assets assets)
        {
            // Arguments are the key first and the content path second, in the same order for every
            // call below.
            assets.LoadTexture("white", "debug/white_16x16");

            assets.LoadTexture("cursor_outline_00", "misc/cursor_outline");

            assets.LoadTexture("gameicon_states_00", "misc/gamestates");
            assets.LoadTexture("gameicon_clock_00", "misc/gameicons");
            assets.LoadTexture("gameicon_score_00", "misc/gamescore");
            assets.LoadTexture("cell_highlight", "misc/move_highlight");
            assets.LoadTexture("gameicon_rescue_00", "misc/rescued_icons_00");
            assets.LoadTexture("title_overlay_00", "misc/title_overlay");
            assets.LoadTexture("options_overlay_00", "misc/options_overlay");
            assets.LoadTexture("mouse_00", "misc/mouse_00");
            assets.LoadTexture("belrenex_logo", "misc/icon");
            assets.LoadTexture("tutorial_00", "misc/tutorial");

            // Tilesets come from their own content folder, apart from the misc images above.
            assets.LoadTexture("tileset_00", "tilesets/tileset_00");
        }
    }
}
