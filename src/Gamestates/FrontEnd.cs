/*
 * Runs the menu screens: it owns a set of named pages, shows one at a time, and can draw a
 * backdrop level behind it. On each active update it advances a water animation and lets the
 * current page handle input and append text commands to Messages. ProcessMessages then runs those
 * commands in order: it switches pages, changes options and audio, saves scores and options, or
 * hands control to the playing and pause states through the StateMngr. The Init methods choose
 * which page opens depending on how play ended. Saved data is loaded the first time an active
 * update finds an enabled save device with a valid storage device.
 */
using RalneDor.BelrenexTrc;
using RalneDor.Data;
using RalneDor.Gameplay;
using RalneDor.Gfx;
using RalneDor.Menus;
using RalneDor.Menus.Pages;
using RalneDor.Utils;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Collections.Generic;
using System.IO;

namespace RalneDor.Gamestates
{
    public class FrontEnd
    {
        /// <summary>
        /// Keyed by each page's Name. TurnToPage and the message handlers look pages up here, so
        /// any page name carried in a message must match a page registered in CreateMenus.
        /// </summary>
        private Dictionary<string, Page> pages = new Dictionary<string, Page>();
        private Page currentPage;
        /// <summary>
        /// Pages append commands here during their Update, and ProcessMessages empties the list on
        /// every active update. Each entry is comma-separated text whose first field picks the
        /// handler, for example to_menu followed by a comma and a page name.
        /// </summary>
        public List<string> Messages = new List<string>();
        /// <summary>
        /// Gates Update and Render: when it is false, both return early, except that Update still
        /// sets the mouse pad-simulation flag.
        /// </summary>
        public bool IsActive;
        private Options options;
        private AudioMngr audio;
        private Assets assets;
        private Dictionary<string, Level> levels;
        private BelrenexFile belrenexFile;
        private Texture2D texOverlay;
        private Texture2D texWhite;
        private SpriteFont font;
        private SpriteFont font2;
        /// <summary>
        /// titleLevel is the default backdrop. When tempLevel is not null it replaces titleLevel in
        /// Render; set_bg sets it, and the Init methods and to_menu_reset clear it.
        /// </summary>
        private Level titleLevel;
        private Level tempLevel;
        /// <summary>
        /// waterOffset cycles from 0 to 15 and is passed to the scenery layer in Render;
        /// waterOffsetTimer counts the updates between steps.
        /// </summary>
        private int waterOffsetTimer;
        private int waterOffset;
        /// <summary>
        /// While this is true, Update stops before animating or updating the page; only
        /// LoadConfigFile sets it.
        /// </summary>
        private bool guideIsOnScreen;
        /// <summary>
        /// When this is false, Render draws only the current page. InitPauseMenu clears it and the
        /// other Init methods set it.
        /// </summary>
        private bool drawDummyLevel;
        /// <summary>
        /// Once this is true, Update no longer tries to load saved data.
        /// </summary>
        public bool HasLoadedData;

        public FrontEnd(
          Options options,
          AudioMngr audio,
          Gfx.Data gfx,
          Assets assets,
          Dictionary<string, Level> levels,
          BelrenexFile belrenexFile,
          BelrenexGamers belrenexGamers)
        {
            this.options = options;
            this.audio = audio;
            this.assets = assets;
            this.levels = levels;
            this.belrenexFile = belrenexFile;
            this.IsActive = false;
            // The levels map must hold a title_01 entry, or the indexer throws
            // KeyNotFoundException before the menus are built.
            this.titleLevel = levels["title_01"];
            this.texOverlay = assets.Tex("title_overlay_00");
            this.texWhite = assets.Tex("white");
            this.font = assets.Font("debug");
            this.font2 = assets.Font("debug2");
            this.CreateMenus(levels, options, belrenexGamers, audio);
        }

        private void CreateMenus(
          Dictionary<string, Level> levels,
          Options options,
          BelrenexGamers belrenexGamers,
          AudioMngr audio)
        {
            // Each page is stored under its Name, and Dictionary.Add throws on a repeated name, so
            // every page added here needs a distinct one.
            this.AddPage(new Page_Title(this.assets, audio));
            this.AddPage(new Page_TrialMode(this.assets, audio));
            this.AddPage(new Page_Main(this.assets, audio, belrenexGamers));
            this.AddPage(new Page_ChooseTutorial(this.assets, audio, levels));
            this.AddPage(new Page_ChooseLevel(this.assets, audio, levels));
            this.AddPage(new Page_HighScores(this.assets, audio, levels));
            this.AddPage(new Page_NewHighScore(this.assets, audio));
            this.AddPage(new Page_NotNewHighScore(this.assets, audio));
            this.AddPage(new Page_Credits(this.assets, audio));
            this.AddPage(new Page_Options(this.assets, audio, options));
            this.AddPage(new Page_Audio(this.assets, audio, options));
            this.AddPage(new Page_QuitConfirm(this.assets, audio));
            this.AddPage(new Page_IngamePause(this.assets, audio, options));
            // Opening the title page here means currentPage is set once construction ends; Update
            // and Render use it without a null check.
            this.TurnToPage("title", true);
        }

        public void ResetMenus()
        {
            foreach (Page page in this.pages.Values)
                page.Reset();
        }

        private void AddPage(Page page)
        {
            this.pages.Add(page.Name, page);
        }

        private void TurnToPage(string name, bool doReset)
        {
            // The old page is closed before the lookup, so an unknown name throws with the old
            // page already closed but still current.
            if (this.currentPage != null)
                this.currentPage.Close();
            this.currentPage = this.pages[name];
            // Reset runs before Open, so the page opens from its reset state. With doReset false
            // the page keeps whatever state it had, such as an earlier selection.
            if (doReset)
                this.currentPage.Reset();
            this.currentPage.Open();
        }

        public void Init()
        {
            this.drawDummyLevel = true;
            this.titleLevel.Init();
            // ResetMenus resets every page, so the title page and any page reached from it start
            // fresh.
            this.ResetMenus();
            this.TurnToPage("title", true);
            this.tempLevel = null;
        }

        public void InitFromTutorial(Level justPlayed)
        {
            this.audio.AdvanceAndUsePlaylist(true);
            this.drawDummyLevel = true;
            this.titleLevel.Init();
            this.ResetMenus();
            this.TurnToPage("choose_tutorial", true);
            // A tutorial with no MenuOptionName leaves the tutorial page at its reset selection;
            // otherwise that entry is made current.
            if (justPlayed.MenuOptionName != null)
            {
                Page_ChooseTutorial page = (Page_ChooseTutorial)this.pages["choose_tutorial"];
                page.SetAsCurrent(justPlayed.MenuOptionName, true);
            }
            this.tempLevel = null;
        }

        public void InitFromLevel()
        {
            this.audio.AdvanceAndUsePlaylist(true);
            this.drawDummyLevel = true;
            this.titleLevel.Init();
            this.ResetMenus();
            this.TurnToPage("main", true);
            this.tempLevel = null;
        }

        public void InitFromLevel(Level justPlayed, int justScored)
        {
            this.audio.AdvanceAndUsePlaylist(true);
            this.drawDummyLevel = true;
            this.titleLevel.Init();
            this.ResetMenus();
            // Only a strictly higher score counts. With HighScore at 500, a score of 500 shows the
            // not-new page, and a score of 501 shows the new page with PreviousBestScore 500.
            if (justPlayed.HighScore < justScored)
            {
                Page_NewHighScore page = (Page_NewHighScore)this.pages["new_high_score"];
                page.Level = justPlayed;
                // The old best is copied to the page before HighScore is overwritten; with these
                // steps in the other order, the page would show the new score as the previous one.
                page.PreviousBestScore = justPlayed.HighScore;
                justPlayed.HighScore = justScored;
                this.TurnToPage("new_high_score", true);
                // Saving runs after the level's HighScore changes, so the stored data includes
                // this result; the other branch saves nothing.
                this.SaveConfigFile2();
            }
            else
            {
                Page_NotNewHighScore page = (Page_NotNewHighScore)this.pages["not_new_high_score"];
                page.Level = justPlayed;
                page.JustScored = justScored;
                this.TurnToPage("not_new_high_score", true);
            }
            this.tempLevel = null;
        }

        public void InitPauseMenu()
        {
            // Unlike the other Init methods, this leaves the title level and the music alone and
            // turns off the backdrop, so Render draws only the pause page.
            this.drawDummyLevel = false;
            this.ResetMenus();
            this.TurnToPage("ingame_pause", true);
        }

        public void Update(Data.Update update, StateMngr stateMngr)
        {
            // This runs before the IsActive check so the flag stays current even while the front
            // end is hidden: pad simulation is allowed exactly when the front end is inactive.
            update.Input.Mouse.AllowPadSim = !this.IsActive;
            if (!this.IsActive)
                return;
            // Saved data loads once, on the first active update that has an enabled save device
            // with a valid storage device. Until then, HasLoadedData stays false and the check
            // repeats each update.
            if (!this.HasLoadedData && this.belrenexFile.saveDevice.Enabled && this.belrenexFile.saveDevice.HasValidStorageDevice)
            {
                this.LoadConfigFile2();
                this.HasLoadedData = true;
            }
            if (this.guideIsOnScreen)
                return;
            ++this.waterOffsetTimer;
            // The timer steps when it passes 15 and drops back to 1, so the first step comes on
            // the 16th update and later steps every 15 updates; the offset wraps from 15 to 0.
            while (this.waterOffsetTimer > 15)
            {
                this.waterOffsetTimer -= 15;
                this.waterOffset = (this.waterOffset + 1) % 16;
            }
            // The page updates first, so any commands it appends are handled in this same update.
            this.currentPage.Update(update, this.Messages);
            this.ProcessMessages(update, stateMngr);
        }

        public void RenderEarly(Gfx.Data gfx)
        {
        }

        public void Render(Gfx.Data gfx)
        {
            if (!this.IsActive)
                return;
            if (this.drawDummyLevel)
            {
                // A backdrop set by set_bg replaces the title level. The layers are drawn scenery,
                // then items, then people, so later layers cover earlier ones, and only the
                // scenery layer gets the water offset.
                Level level = this.tempLevel == null ? this.titleLevel : this.tempLevel;
                level.RenderLayer(gfx, Level.LayerTypes.Scenery, this.waterOffset);
                level.RenderLayer(gfx, Level.LayerTypes.Items, 0);
                level.RenderLayer(gfx, Level.LayerTypes.People, 0);
                gfx.CurrentSprites.Batch.Draw(this.texOverlay, Vector2.Zero, Color.White);
                Color color = new Color(0, 0, 0, 96);
                // A black fill with alpha 96 over a 256 by 256 area darkens everything drawn so
                // far; the title text and the page drawn after it are not darkened.
                gfx.CurrentSprites.Batch.Draw(this.texWhite, new Rectangle(0, 0, 256, 256), color);
                Vector2 position = new Vector2(128f, 24f);
                Txt.DrawOutlinedStringC(gfx, this.font2, "= ralnedor =", position, Color.White);
                position.Y += 17f;
                Txt.DrawOutlinedStringC(gfx, this.font, "by alex doe", position, Color.LightGreen);
                position.Y += 12f;
                Txt.DrawOutlinedStringC(gfx, this.font, "www.studio.example", position, Color.LightGreen);
                position.Y += 17f;
            }
            // The current page is drawn last, on top of the backdrop whenever one is drawn.
            this.currentPage.Render(gfx);
        }

        private void ProcessMessages(Data.Update update, StateMngr stateMngr)
        {
            // Commands are handled first in, first out until the list is empty. A command whose
            // first field matches no case is dropped with no effect.
            while (this.Messages.Count > 0)
            {
                string message = this.Messages[0];
                this.Messages.RemoveAt(0);
                // Fields are split on every comma, so names and values inside a command cannot
                // contain commas. Handlers index parts without checking the count, so a missing
                // field throws IndexOutOfRangeException, and int.Parse or bool.Parse throw on text
                // they cannot read.
                string[] parts = message.Split(',');
                switch (parts[0])
                {
                    case "bool":
                        this.audio.PlaySfx("menu_select_pos");
                        // A bool command carries a name and a value, and the parsed value is
                        // written into Options.Bools under that name.
                        this.options.Bools[parts[1]] = bool.Parse(parts[2]);
                        break;
                    case "buy":
                        this.audio.PlaySfx("menu_page_forwards");
                        try
                        {
                            // Any exception from the marketplace call is swallowed, so the worst
                            // this command does is play its sound.
                            Guide.ShowMarketplace(update.Input.Main.Idx);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case "clear_scores":
                        // Every level's score becomes 0, and the result is saved at once.
                        foreach (Level level in this.levels.Values)
                            level.HighScore = 0;
                        this.SaveConfigFile2();
                        break;
                    case "ingame_close_menus_save":
                        this.audio.PlaySfx("menu_page_forwards");
                        this.SaveConfigFile2();
                        this.currentPage.Reset();
                        // The front end and the pause state both become inactive and
                        // PlayingGame.JustFromMenu is set; this handler does not change
                        // PlayingGame.IsActive.
                        stateMngr.FrontEnd.IsActive = false;
                        stateMngr.IngamePause.IsActive = false;
                        stateMngr.PlayingGame.JustFromMenu = true;
                        break;
                    case "ingame_quit_save":
                        this.audio.PlaySfx("menu_page_forwards");
                        this.SaveConfigFile2();
                        stateMngr.IngamePause.IsActive = false;
                        stateMngr.PlayingGame.IsActive = false;
                        // InitFromLevel with no arguments reopens the main page on the state
                        // manager's front end; this handler does not set IsActive.
                        stateMngr.FrontEnd.InitFromLevel();
                        break;
                    case "int":
                        this.audio.PlaySfx("menu_select_pos");
                        this.options.Ints[parts[1]] = int.Parse(parts[2]);
                        break;
                    case "play_music":
                        this.audio.PlaySfx("menu_select_pos");
                        this.audio.JustLoopThisSong(int.Parse(parts[1]));
                        break;
                    case "quit":
                        stateMngr.IsQuitting = true;
                        break;
                    case "set_bg":
                        Level backdrop = this.levels[parts[1]];
                        // Choosing the title level clears tempLevel, and the break inside this
                        // branch leaves the switch.
                        if (backdrop == this.titleLevel)
                        {
                            this.tempLevel = null;
                            break;
                        }
                        // Init runs only when the backdrop changes, so repeating set_bg with the
                        // same level does not restart it.
                        if (backdrop != this.tempLevel)
                        {
                            this.tempLevel = backdrop;
                            this.tempLevel.Init();
                        }
                        break;
                    case "set_level":
                        this.audio.PlaySfx("menu_page_forwards");
                        // The level is named, initialised and activated, and the pause state is
                        // initialised. The front end then turns itself off, but the loop still
                        // handles any later messages in this batch.
                        stateMngr.PlayingGame.SetLevelToPlay(parts[1]);
                        stateMngr.PlayingGame.Init();
                        stateMngr.PlayingGame.IsActive = true;
                        stateMngr.IngamePause.Init();
                        this.IsActive = false;
                        break;
                    case "set_user_to_menu":
                        this.audio.PlaySfx("menu_select_pos");
                        // Storage selection runs before the page turn, using the same update
                        // object.
                        this.belrenexFile.ChooseStorage(update);
                        this.TurnToPage(parts[1], false);
                        break;
                    case "stretch_image":
                        this.audio.PlaySfx("menu_select_pos");
                        this.options.ScreenSetPreset(int.Parse(parts[1]));
                        break;
                    case "to_menu":
                        this.audio.PlaySfx("menu_page_forwards");
                        this.TurnToPage(parts[1], false);
                        break;
                    case "to_menu_reset":
                        this.audio.PlaySfx("menu_page_forwards");
                        // The page being left is reset, not the target; TurnToPage opens the
                        // target without a reset, so it keeps its earlier state.
                        this.currentPage.Reset();
                        this.TurnToPage(parts[1], false);
                        // This is the only page-turn command that also drops the set_bg backdrop.
                        this.tempLevel = null;
                        break;
                    case "to_menu_reset_save":
                        this.audio.PlaySfx("menu_page_forwards");
                        this.SaveConfigFile2();
                        this.currentPage.Reset();
                        this.TurnToPage(parts[1], false);
                        break;
                    case "to_menu_reset_save_restart_music":
                        this.audio.PlaySfx("menu_page_forwards");
                        this.SaveConfigFile2();
                        this.currentPage.Reset();
                        this.TurnToPage(parts[1], false);
                        this.audio.AdvanceAndUsePlaylist(false);
                        break;
                    case "tweak_screen":
                        // The selection sound plays only when TweakPreset returns true.
                        if (this.options.TweakPreset(int.Parse(parts[1])))
                            this.audio.PlaySfx("menu_select_pos");
                        break;
                    case "volume_music":
                        this.audio.PlaySfx("menu_select_pos");
                        // The key stored in Options.Ints is the command name itself, so
                        // volume_music with a value of 7 stores 7 under volume_music and sets the
                        // music volume to 7.
                        this.options.Ints[parts[0]] = int.Parse(parts[1]);
                        this.audio.VolumeMusic = int.Parse(parts[1]);
                        break;
                    case "volume_sfx":
                        this.options.Ints[parts[0]] = int.Parse(parts[1]);
                        this.audio.VolumeSfx = int.Parse(parts[1]);
                        // Here the sound plays after VolumeSfx is set, so it is heard at the new
                        // volume.
                        this.audio.PlaySfx("menu_select_pos");
                        break;
                }
            }
        }

        private void BeginShowStorageDeviceSelector_Callback(IAsyncResult ar)
        {
        }

        private void LoadConfigFile2()
        {
            // Loads saved scores and options through belrenexFile, which also receives the audio
            // manager.
            this.belrenexFile.Load(this.levels, this.options, this.audio);
        }

        private void SaveConfigFile2()
        {
            // Each save writes all levels and the options together; the message handlers and the
            // new-high-score path call this after changing either.
            this.belrenexFile.Save(this.levels, this.options);
        }

        /// <summary>
        /// Reads config.txt from the title location as pairs of lines, a level id and then its high
        /// score, until it reaches a line reading #end.
        /// </summary>
        private void LoadConfigFile()
        {
            try
            {
                this.guideIsOnScreen = true;
                Guide.BeginShowStorageDeviceSelector(new AsyncCallback(this.BeginShowStorageDeviceSelector_Callback), null);
                FileStream fileStream = new FileStream(StorageContainer.TitleLocation + "\\config.txt", FileMode.Open);
                StreamReader streamReader = new StreamReader(fileStream);
                string id;
                // If the file ends before #end, ReadLine returns null and the level lookup throws,
                // which the catch absorbs, leaving the scores read so far in place. An id that is
                // not in levels, or a score that int.Parse rejects, stops reading the same way.
                while ((id = streamReader.ReadLine()) != "#end")
                {
                    this.levels[id].HighScore = int.Parse(streamReader.ReadLine());
                }
                streamReader.Close();
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            // guideIsOnScreen is cleared after the try and catch, so it is false again whether or
            // not reading succeeded.
            this.guideIsOnScreen = false;
        }

        private void SaveConfigFile()
        {
            try
            {
                // FileMode.Create replaces any existing file, and the output uses the same id,
                // score and #end layout that LoadConfigFile reads.
                FileStream fileStream = new FileStream(StorageContainer.TitleLocation + "\\config.txt", FileMode.Create);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                foreach (Level level in this.levels.Values)
                {
                    streamWriter.WriteLine(level.Id);
                    streamWriter.WriteLine(level.HighScore.ToString());
                }
                streamWriter.WriteLine("#end");
                streamWriter.Close();
                fileStream.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
