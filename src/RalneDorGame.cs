/*
 * Game built on BaseApp. LoadContent fixes a 256x256 scene and its target, then loads textures,
 * sounds and songs. It next builds the playing game, the Belrenex file and gamers, the front end,
 * and a state manager holding the front end, playing game and pause state. Finally it starts the
 * front end and the playlist. Each update refreshes the gamers and packs time, input and audio
 * into one Update. It runs the front end, then the playing game, against the shared state manager,
 * and exits once that manager reports quitting. Each draw renders the island, then the front end,
 * into the target.
 */
using Microsoft.Xna.Framework;
using RalneDor.BelrenexTrc;
using RalneDor.Engine;
using RalneDor.Gamestates;
using RalneDor.Gfx;

namespace RalneDor
{
    /// <summary>
    /// The game: loads the content, builds the levels, the front end and the states, then each
    /// update runs the front end and the island, and each draw draws them into a 256x256 scene.
    /// </summary>
    public class RalneDorGame : BaseApp
    {
        /// <summary>
        /// Each name is loaded from sfx/NAME and registered under the bare name. The same pattern
        /// applies to songs under music/.
        /// </summary>
        public static string[] SfxNames = new string[]
        {
            "menu_select_pos", "menu_page_forwards",
            "game_flood_one", "game_meteor_appear", "game_complete",
            "game_char_move", "game_char_rescue", "game_char_score_4", "game_char_drown",
            "game_char_splash", "game_char_cheer",
        };

        public static string[] SongNames = new string[] { "song_01", "song_02", "song_03" };

        private BelrenexGamers belrenexGamers;
        private StateMngr stateMngr;

        public RalneDorGame(string[] args)
            : base(args)
        {
        }

        protected override void LoadContent(Gfx.Data gfx, Assets assets)
        {
            gfx.W = 256;
            gfx.H = 256;
            // The target takes its size from gfx.W and gfx.H, so those two must be set before it
            // is created.
            target = new Target(gfx, gfx.W, gfx.H, false);

            Preload.Textures(gfx, assets);
            foreach (string name in SfxNames)
                assets.LoadSfx(name, "sfx/" + name);
            foreach (string name in SongNames)
                assets.LoadSong(name, "music/" + name);

            PlayingGame playingGame = new PlayingGame(gfx, assets, audioMngr);
            BelrenexFile belrenexFile = new BelrenexFile(this);
            belrenexGamers = new BelrenexGamers();
            FrontEnd frontEnd = new FrontEnd(options, audioMngr, gfx, assets, playingGame.Levels, belrenexFile, belrenexGamers);
            stateMngr = new StateMngr(frontEnd, playingGame, new IngamePause());

            // Subscribes the mouse to stretch changes so its handling can follow the new screen
            // mapping.
            StretchImageChanged += input.Mouse.OnStretchImageChanged;

            frontEnd.Init();
            frontEnd.IsActive = true;
            audioMngr.AdvanceAndUsePlaylist(true);
        }

        protected override void UpdateGame(GameTime gameTime)
        {
            belrenexGamers.Update();

            Data.Update update = new Data.Update();
            update.Delta = (float)gameTime.ElapsedGameTime.TotalSeconds;
            update.Input = input;
            update.Audio = audioMngr;

            stateMngr.FrontEnd.Update(update, stateMngr);
            stateMngr.PlayingGame.Update(update, stateMngr);

            // Quitting is checked only after both states have updated, so the frame that requests
            // it still finishes.
            if (stateMngr.IsQuitting)
                Exit();
        }

        protected override void DrawScene(GameTime gameTime)
        {
            target.SetAsRenderTarget(true);
            target.Sprites.Use(true);
            // The clear comes after the target is bound, so it blanks the 256x256 scene rather
            // than the window's back buffer.
            GraphicsDevice.Clear(Color.Black);

            stateMngr.PlayingGame.Render(gfx);
            // The front end is drawn second so menus, such as the pause page's box, land over the
            // island.
            stateMngr.FrontEnd.Render(gfx);

            target.Sprites.Use(false);
            target.SetAsRenderTarget(false);
        }
    }
}
