/*
 * Runs one level as a turn-based state machine. Land removal, volcano placement and item updates
 * are followed by the population moving and, when due, a tidal wave sinking tiles. Play then
 * returns to land selection until a Success state ends the level. SetLevelToPlay must come before
 * Init, and Init before Update, since both read currentLevel. Each state handler drives the shared
 * subsystems and mostly waits for the OSD to close before advancing. The tutorial can freeze play
 * or turn a win back into another turn.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using RalneDor.Data;
using RalneDor.Gameplay;
using RalneDor.Gfx;
using RalneDor.Menus.Pages;
using RalneDor.Utils;

namespace RalneDor.Gamestates
{
    public class PlayingGame
    {
        /// <summary>
        /// The usual order is SelectLand, DoLandRemoval, SelectVolcano, DoVolcano, UpdateItems,
        /// MovePopulation, TidalWave when due, then SelectLand again. UpdateItems is skipped when
        /// no items need preparing, and several steps can jump to Success.
        /// </summary>
        public enum States
        {
            Playing_SelectLand,
            Playing_DoLandRemoval,
            Playing_SelectVolcano,
            Playing_DoVolcano,
            Playing_MovePopulation,
            Playing_UpdateItems,
            Playing_TidalWave,
            Success
        }

        public bool IsActive;
        /// <summary>
        /// While true, input held over from the menu must be released before play reacts; Init and
        /// the end of a level set it.
        /// </summary>
        public bool JustFromMenu;
        /// <summary>
        /// Filled by LevelsConstruct.Do in the constructor and read by id in SetLevelToPlay; an
        /// unknown id throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, Level> Levels = new Dictionary<string, Level>();

        private States state;

        private Assets assets;
        private AudioMngr audio;

        private Target myTarget;

        private Tutorial tutorial;
        private Osd osd;
        private Player player;
        private Population population;
        private Items items;
        private Level currentLevel;
        private LandDestruction landDestruction;
        private Volcano volcano;
        private TidalWave tidalWave;
        private bool canPause;

        /// <summary>
        /// waterOffset cycles through 0 to 15, advancing once per 15 active updates, and is passed
        /// to the scenery render.
        /// </summary>
        private int waterOffsetTimer;
        private int waterOffset;

        /// <summary>
        /// Counts updates in the current state, but only those that are neither paused nor frozen
        /// by the tutorial.
        /// </summary>
        private int stateTimer;
        private Random random;

        private bool mouseIsOn;
        private Point mouseXy;



        public void SetLevelToPlay(string id)
        {
            currentLevel = Levels[id];
        }


        /// <summary>
        /// Assigning through this property zeroes stateTimer; writing the field directly keeps the
        /// timer.
        /// </summary>
        private States State 
        {
            get { return state; }
            set
            {
                state = value;
                stateTimer = 0;
            }
        }


        public PlayingGame(Gfx.Data gfx, Assets assets, AudioMngr audio)
        {
            this.assets = assets;
            this.audio = audio;

            myTarget = new Target(gfx, gfx.W, gfx.H, false);

            tutorial = new Tutorial(assets);
            osd = new Osd(assets, audio);
            items = new Items(assets, osd, audio);
            population = new Population(assets, items, osd, audio);
            landDestruction = new LandDestruction(assets, population, osd, items, audio);
            volcano = new Volcano(assets, population, osd, items, audio);
            // Built in dependency order, since each subsystem receives some built before it: items
            // takes osd, population takes items, and player takes landDestruction and volcano.
            player = new Player(assets, osd, landDestruction, volcano, population);
            tidalWave = new TidalWave(assets, landDestruction, osd);

            LevelsConstruct.Do(assets, Levels);

            random = new Random();
        }


        public void Init()
        {
            // The level is reset before the subsystems that are initialised from it.
            currentLevel.Init();
            tutorial.Init(currentLevel);
            osd.Init(currentLevel, tutorial);
            landDestruction.Init(currentLevel);
            volcano.Init(currentLevel);
            player.Init(currentLevel);
            population.Init(currentLevel);
            items.Init(currentLevel);
            tidalWave.Init(currentLevel);

            State = States.Playing_SelectLand;
            osd.SetPlayingGameState(State);
            osd.Show(State, tutorial);

            canPause = false;
            // Set so that a button still held from choosing the level cannot act in the first
            // frames of play.
            JustFromMenu = true;

            audio.AdvanceAndUsePlaylist(true);
        }


        public void Update(RalneDor.Data.Update update, StateMngr stateMngr)
        {
            if (IsActive)
            {
                // Mouse state is captured even while paused or frozen, so the cursor keeps
                // drawing.
                UpdateMouse(update);

                waterOffsetTimer++;
                // A loop rather than a reset: at 16 the timer drops to 1 and the offset advances,
                // giving one step per 15 updates; offset 15 wraps to 0.
                while (waterOffsetTimer > 15)
                {
                    waterOffsetTimer -= 15;
                    waterOffset = (waterOffset + 1) % 16;
                }

                // While the in-game pause is active nothing below runs, including the tutorial and
                // stateTimer.
                bool paused = stateMngr.IngamePause.IsActive;

                if (!paused)
                {
                    var input = update.Input.Main;
                    var mouse = update.Input.Mouse;

                    if (JustFromMenu)
                    {
                        // Waits until none of these inputs is held; the frame on which all are
                        // released only clears the flag, and play reacts from the next frame.
                        if (!input.IsDown(UserInput.Inputs.MenuAccept) &&  !input.IsDown(UserInput.Inputs.MenuActivate) &&
                            !input.IsDown(UserInput.Inputs.MenuCancel) &&  !input.IsDown(UserInput.Inputs.MenuSkip) &&  
                            !mouse.IsDown(UserMouse.Inputs.MenuActivate) &&  !mouse.IsDown(UserMouse.Inputs.PlayCancel) &&
                            !mouse.IsDown(UserMouse.Inputs.PlayClick))
                        {
                            JustFromMenu = false;
                            return;
                        }
                    }
                    else
                    {
                        // pauses on release after click
                        if (!canPause && !input.IsDown(UserInput.Inputs.MenuActivate) && 
                            !mouse.IsDown(UserMouse.Inputs.PlayClick))
                        {
                            canPause = true;
                        }

                        if (canPause)
                        {
                            // Opening the pause menu hands control to the front end and skips the
                            // rest of this frame.
                            if (input.IsPressed(UserInput.Inputs.MenuActivate) || 
                                mouse.IsPressed(UserMouse.Inputs.PlayCancel))
                            {
                                audio.PlaySfx("menu_page_forwards");
                                stateMngr.FrontEnd.InitPauseMenu();
                                stateMngr.FrontEnd.IsActive = true;
                                stateMngr.IngamePause.Show();
                                return;
                            }
                        }


                        // Read before tutorial.Update, so the frame on which the tutorial lifts
                        // its freeze still counts as frozen and play resumes on the next one.
                        bool freezeGameBeforeUpdate = tutorial.FreezeGame;
                        tutorial.Update(update, stateMngr);
                        if (tutorial.KillOsdNow)
                        {
                            osd.ForceOff();
                            tutorial.KillOsdNow = false;
                        }
                        // Quitting from the tutorial deactivates this state and passes the current
                        // level to the front end.
                        if (tutorial.WantsQuit)
                        {
                            IsActive = false;
                            stateMngr.FrontEnd.InitFromTutorial(currentLevel);
                            stateMngr.FrontEnd.IsActive = true;
                            return;
                        }
                        // While frozen, only the population and the tutorial OSD advance;
                        // stateTimer and the state machine stand still.
                        if (tutorial.FreezeGame || freezeGameBeforeUpdate)
                        {
                            population.Update(update, stateMngr, false, tutorial);
                            osd.TutorialUpdate(update, tutorial);
                            return;
                        }

                        // Counted before the handler runs, so a handler's first call after a state
                        // change sees 1.
                        stateTimer++;
                        osd.Update(update, tutorial);

                        switch (State)
                        {
                            case States.Playing_SelectLand:
                                UpdateSelectLand(update, stateMngr);
                                break;

                            case States.Playing_DoLandRemoval:
                                UpdateDoLandRemoval(update, stateMngr);
                                break;

                            case States.Playing_SelectVolcano:
                                UpdateSelectVolcano(update, stateMngr);
                                break;

                            case States.Playing_DoVolcano:
                                UpdateDoVolcano(update, stateMngr);
                                break;

                            case States.Playing_UpdateItems:
                                UpdateItems(update, stateMngr);
                                break;

                            case States.Playing_MovePopulation:
                                UpdateMovePopulation(update, stateMngr);
                                break;

                            case States.Playing_TidalWave:
                                UpdateTidalWave(update, stateMngr);
                                break;

                            case States.Success:
                                UpdateSuccess(update, stateMngr); 
                                break;
                        }
                    }
                }
            }
        }


        private void UpdateSelectLand(Data.Update update, StateMngr stateMngr)
        {
            // player.Update reports whether the player acted; its third argument is true only
            // while the OSD is hidden, and an action moves play on to land removal.
            bool tookAction = player.Update(update, stateMngr, !osd.IsVisible, true, false, tutorial);
            population.Update(update, stateMngr, false, tutorial);

            if (tookAction)
            {
                State = States.Playing_DoLandRemoval;
                osd.SetPlayingGameState(State);
            }
        }


        private void UpdateDoLandRemoval(Data.Update update, StateMngr stateMngr)
        {
            player.Update(update, stateMngr, false, true, false, tutorial);
            population.Update(update, stateMngr, false, tutorial);

            // Removal waits for the OSD to close; landDestruction.Update returns true once it is
            // done.
            if (!osd.IsVisible)
            {
                bool removeLand = landDestruction.Update(update, stateMngr, true, false, tutorial);

                if (removeLand)
                {
                    // Play goes on to the volcano only if someone is alive and more than mountains
                    // remain; otherwise the level is won.
                    State = ((population.AliveCount != 0) && !currentLevel.IsOnlyMountainsLeft) ? 
                        States.Playing_SelectVolcano : States.Success;

                    if (State == States.Success)
                    {
                        if (tutorial.IsOn)
                        {
                            // In the tutorial, a win becomes volcano selection instead. The setter
                            // already zeroed stateTimer when Success was assigned, so writing the
                            // field changes only the state.
                            state = States.Playing_SelectVolcano;
                            osd.Show(State, tutorial);
                        }
                        else
                        {
                            // Remaining members are scored before the OSD marks the level
                            // completed.
                            population.ScoreRemainingMembers();
                            osd.MarkCompleted(tutorial);
                        }
                    }
                    else
                    {
                        osd.Show(State, tutorial);
                    }
                }
            }
        }


        private void UpdateSelectVolcano(Data.Update update, StateMngr stateMngr)
        {
            bool tookAction = player.Update(update, stateMngr, !osd.IsVisible, false, false, tutorial);
            population.Update(update, stateMngr, false, tutorial);

            if (tookAction)
            {
                // The meteor sound is left out when the tutorial skips the volcano step.
                if (!tutorial.ShouldSkip(Tutorial.Skips.DoVolcano))
                {
                    audio.PlaySfx("game_meteor_appear");
                }
          
                State = States.Playing_DoVolcano;
                osd.SetPlayingGameState(State);
            }
        }


        private void UpdateDoVolcano(Data.Update update, StateMngr stateMngr)
        {
            player.Update(update, stateMngr, false, false, false, tutorial);
            population.Update(update, stateMngr, false, tutorial);

            if (!osd.IsVisible)
            {
                bool fallVolcano = volcano.Update(update, stateMngr, true, tutorial);

                if (fallVolcano)
                {
                    // The turn is marked over once the volcano falls, before the next state is
                    // chosen.
                    osd.MarkTurnOver();

                    State = States.Playing_UpdateItems;

                    if (population.AliveCount == 0 || currentLevel.IsOnlyMountainsLeft)
                    {
                        State = States.Success;
                    }
                    else
                    {
                        // A false result from PrepareItemsIfNeeded sends the population straight
                        // to moving and skips UpdateItems.
                        if (!items.PrepareItemsIfNeeded(population))
                        {
                            State = States.Playing_MovePopulation;
                        }
                    }

                    if (State == States.Success)
                    {
                        // In the tutorial, a win loops back to land selection and completes the
                        // tutorial turn instead of ending the level.
                        if (tutorial.IsOn)
                        {
                            State = States.Playing_SelectLand;
                            osd.Show(State, tutorial);
                            tutorial.MarkTurnCompleted();
                        }
                        else
                        {
                            population.ScoreRemainingMembers();
                            osd.MarkCompleted(tutorial);
                        }
                    }
                    else
                    {
                        osd.Show(State, tutorial);
                    }
                }
            }
        }


        private void UpdateItems(Data.Update update, StateMngr stateMngr)
        {
            player.Update(update, stateMngr, false, false, false, tutorial);
            population.Update(update, stateMngr, false, tutorial);

            if (!osd.IsVisible)
            {
                // When items.Update returns true, the item step is done and the population may
                // move.
                bool popMove = items.Update(true, population, tutorial);
                if (popMove)
                {
                    State = States.Playing_MovePopulation;
                    osd.Show(State, tutorial); 
                }
            }
        }


        private void UpdateMovePopulation(Data.Update update, StateMngr stateMngr)
        {
            player.Update(update, stateMngr, false, false, false, tutorial);
            // Members take their move (third argument true) only while the OSD is hidden;
            // otherwise population.Update runs below with false.
            if (!osd.IsVisible)
            {
                bool doneMove = population.Update(update, stateMngr, true, tutorial);
                if (doneMove)
                {
                    // With no turns left, the level ends unless a tidal wave is due, which must
                    // still play out. Example: TurnsLeft 0 with IsNextTurnTidalWave true and
                    // someone alive goes to TidalWave; without the wave it goes to Success.
                    State = (population.AliveCount != 0) ? 
                        States.Playing_SelectLand : States.Success;

                    if ((osd.TurnsLeft == 0) && !osd.IsNextTurnTidalWave)
                    {
                        State = States.Success;
                    }

                    // This Success path scores and completes the level regardless of tutorial
                    // mode.
                    if (State == States.Success)
                    {
                        population.ScoreRemainingMembers();
                        osd.MarkCompleted(tutorial);
                        tutorial.MarkTurnCompleted();
                    }
                    else
                    {
                        if (osd.IsNextTurnTidalWave)
                        {
                            // The tutorial turn is not marked completed here; UpdateTidalWave does
                            // that when the wave ends.
                            tidalWave.PrepareForSinking();
                            State = States.Playing_TidalWave;
                            osd.Show(State, tutorial);
                        }
                        else
                        {
                            osd.Show(State, tutorial);
                            tutorial.MarkTurnCompleted();
                        }
                    }
                }
            }
            else
            {
                population.Update(update, stateMngr, false, tutorial);
            }
        }


        private void UpdateTidalWave(Data.Update update, StateMngr stateMngr)
        {
            player.Update(update, stateMngr, false, false, false, tutorial);
            population.Update(update, stateMngr, false, tutorial);
        
            if (!osd.IsVisible)
            {
                // tidalWave.Update returns true once the wave is over. Until then, each frame lets
                // landDestruction sink tiles and reports each finished one to tidalWave.
                bool tide = tidalWave.Update(tutorial);

                if (tide)
                {
                    State = (population.AliveCount != 0 && !currentLevel.IsOnlyMountainsLeft) ?
                        States.Playing_SelectLand : States.Success;

                    // Unlike the move step, running out of turns ends the level here with no
                    // further check.
                    if (osd.TurnsLeft == 0)
                    {
                        State = States.Success;
                    }

                    if (State == States.Success)
                    {
                        // The tutorial lets a wave end the level only when AllowWin is set;
                        // otherwise play returns to land selection.
                        if (tutorial.IsOn && !tutorial.AllowWin)
                        {
                            State = States.Playing_SelectLand;
                            osd.Show(State, tutorial);
                            tutorial.MarkTurnCompleted();
                        }
                        else
                        {
                            population.ScoreRemainingMembers();
                            osd.MarkCompleted(tutorial);
                        }
                    }
                    else
                    {
                        osd.Show(State, tutorial);
                        tutorial.MarkTurnCompleted();
                    }
                }
                else
                {
                    bool sunk = landDestruction.Update(update, stateMngr, true, true, tutorial);
                    
                    if (sunk)
                    {
                        tidalWave.MarkTileAsDestroyed();
                    }
                }
            }
        }



        private void UpdateSuccess(Data.Update update, StateMngr stateMngr)
        {
            player.Update(update, stateMngr, false, false, true, tutorial);
            population.Update(update, stateMngr, false, tutorial);


            // stateTimer is 1 on the first Success update, so the completion sound plays once, on
            // the tenth.
            if (stateTimer == 10)
            {
                audio.PlaySfx("game_complete");
            }

            if (osd.Score > 0)
            {
                // Integer maths: threshold = clamp(4000 − score·500/4000, 3500, 4000), and
                // random.Next(4000) yields 0 to 3999. Score 100 gives 3988, an 11-in-4000 chance
                // per update. A score of 4000 or more gives 3500, which is 499 in 4000. Scores
                // below 16 give 3999 or more, so no cheer.
                int cheerThreshold = (int)MathHelper.Clamp(4000 - osd.Score*(4000-3500)/4000, 3500, 4000);
                if (random.Next(4000) > cheerThreshold)
                {
                    audio.PlaySfx("game_char_cheer");
                }
            }

            if (update.Input.Main.IsPressed(UserInput.Inputs.MenuAccept) || 
                update.Input.Mouse.IsPressed(UserMouse.Inputs.PlayClick))
            {
                // In the tutorial, accepting returns to land selection. Otherwise the level and
                // score go to the front end, and JustFromMenu is set so the next level waits for
                // inputs to be released.
                if (tutorial.IsOn)
                {
                    State = States.Playing_SelectLand;
                    tutorial.MarkTurnCompleted();
                }
                else
                {
                    IsActive = false;
                    stateMngr.FrontEnd.InitFromLevel(currentLevel, osd.Score);
                    stateMngr.FrontEnd.IsActive = true;
                    stateMngr.PlayingGame.JustFromMenu = true;

                    audio.PlaySfx("menu_page_forwards");
                }
            }
        }


        public void Render(Gfx.Data gfx)
        {
            if (IsActive)
            {
                // Draw order sets layering: scenery, land effects, items, tutorial main layer,
                // population, volcano, tutorial top layer, player, OSD, and the cursor last on
                // top.
                currentLevel.RenderLayer(gfx, Level.LayerTypes.Scenery, waterOffset);
               
                landDestruction.Render(gfx);
                items.Render(gfx);

                tutorial.RenderMain(gfx, state);
                population.Render(gfx);
                volcano.Render(gfx);

                tutorial.RenderLast(gfx, state);
                player.Render(gfx);
                osd.Render(gfx);

                RenderMouse(gfx);
            }
        }


        private void UpdateMouse(Data.Update update)
        {
            mouseXy = update.Input.Mouse.Xy;
            mouseIsOn = update.Input.Mouse.IsValid;
        }


        private void RenderMouse(Gfx.Data gfx)
        {
            if (mouseIsOn)
            {
                // The cursor texture is drawn tinted at the raw mouse position.
                gfx.CurrentSprites.Batch.Draw(assets.Tex("mouse_00"), new Vector2(mouseXy.X, mouseXy.Y), Color.LightSalmon);
            }
        }
    }
}
