using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RalneDor.Data;
using RalneDor.Gamestates;
using RalneDor.Gfx;
using RalneDor.Utils;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// The helper display that slides in between stages: the stage to play, the turns left and the
    /// score, or the island's intro text when it starts, or the final score at the end. A, B or a
    /// click sends it away unless the tutorial holds it.
    /// </summary>
    public class Osd
    {
        public enum States { Off, ComingOn, On, ComingOff }

        public const int TurnsPerLevel = 25;
        private const int slideStep = 32;

        /// <summary>
        /// The line to flash (0 stage, 1 turns, 2 score), or -1.
        /// </summary>
        public int doFlash = -1;
        public Vector2 xyText;
        public Vector2 xyBg;

        private States state;
        private PlayingGame.States stage;
        private Tutorial tutorial;
        private string introText;
        private bool introHidesStage;
        private bool isAtTop;
        private bool isCompleted;
        private int turnsDone;
        private int score;
        private int timer;
        private SpriteFont font;
        private Texture2D texWhite;
        private Texture2D texStates;
        private Texture2D texClock;
        private Texture2D texScore;

        public Osd(Assets assets, AudioMngr audio)
        {
            font = assets.Font("debug");
            texWhite = assets.Tex("white");
            texStates = assets.Tex("gameicon_states_00");
            texClock = assets.Tex("gameicon_clock_00");
            texScore = assets.Tex("gameicon_score_00");
        }

        /// <summary>
        /// A level's IntroMsgs hold the text and its options: "top" shows it at the top, "osd_off"
        /// shows it without the stage lines.
        /// </summary>
        public void Init(Level level, Tutorial tutorial)
        {
            this.tutorial = tutorial;
            state = States.Off;
            turnsDone = 0;
            score = 0;
            isCompleted = false;
            introText = null;
            introHidesStage = false;
            isAtTop = false;
            if (level.IntroMsgs != null && !tutorial.IsOn)
            {
                introText = level.IntroMsgs[0];
                string options = "," + level.IntroMsgs[1] + ",";
                isAtTop = options.Contains(",top,");
                introHidesStage = options.Contains(",osd_off,");
            }
        }

        public bool IsVisible
        {
            get { return state != States.Off; }
        }

        public int Score
        {
            get { return score; }
        }

        /// <summary>
        /// Never runs out in a tutorial that wants endless levels.
        /// </summary>
        public int TurnsLeft
        {
            get { return tutorial.WantsEndlessLevels ? TurnsPerLevel : TurnsPerLevel - turnsDone; }
        }

        public bool IsNextTurnTidalWave
        {
            get { return turnsDone > 0 && turnsDone % 5 == 0; }
        }

        public void MarkTurnOver()
        {
            turnsDone++;
        }

        /// <summary>
        /// An atlantean is worth 100 times (type + 1).
        /// </summary>
        public void ScoreRescue(int type)
        {
            score += (type + 1) * 100;
        }

        public void ScoreLoss(int type)
        {
            score -= (type + 1) * 100;
        }

        public void SetPlayingGameState(PlayingGame.States state)
        {
            stage = state;
        }

        /// <summary>
        /// The display keeps out of the cursor's way: at the top while the cursor is low.
        /// </summary>
        public void SetOsdPosition(bool isCursorLow)
        {
            if (state == States.Off)
                isAtTop = isCursorLow;
        }

        public void Show(PlayingGame.States state, Tutorial tutorial)
        {
            stage = state;
            if (!tutorial.PreventNormalOsdAtStart)
                Show();
        }

        /// <summary>
        /// Brings the display in for the current stage, unless the tutorial skips or holds it.
        /// </summary>
        public void Show()
        {
            if (tutorial.ForceOsd || tutorial.ShouldSkip(Tutorial.Skips.Osd) || state != States.Off)
                return;

            float y = isAtTop ? 8 : 176;
            xyText = new Vector2(-256, y);
            xyBg = new Vector2(0, y + 256);
            state = States.ComingOn;
        }

        public void ForceOff()
        {
            state = States.Off;
        }

        /// <summary>
        /// The final score; shown even where the tutorial skips the display.
        /// </summary>
        public void MarkCompleted(Tutorial tutorial)
        {
            stage = PlayingGame.States.Success;
            isCompleted = true;
            xyText = new Vector2(-256, 80);
            xyBg = new Vector2(0, 336);
            state = States.ComingOn;
        }

        public void Update(Data.Update update, Tutorial tutorial)
        {
            state = tutorial.PokeOsd(update, this, state);

            bool dismiss = update.Input.Main.IsPressed(UserInput.Inputs.MenuAccept) ||
                update.Input.Main.IsPressed(UserInput.Inputs.MenuCancel) ||
                update.Input.Mouse.IsPressed(UserMouse.Inputs.PlayClick);
            if (dismiss && !tutorial.ForceOsd && !isCompleted && (state == States.On || state == States.ComingOn))
            {
                state = States.ComingOff;
            }

            Animate();
        }

        /// <summary>
        /// While the tutorial freezes the game, only the tutorial moves the display.
        /// </summary>
        public void TutorialUpdate(Data.Update update, Tutorial tutorial)
        {
            state = tutorial.PokeOsd(update, this, state);
            Animate();
        }

        private void Animate()
        {
            timer++;
            if (state == States.ComingOn)
            {
                xyText.X = MathHelper.Clamp(xyText.X + slideStep, -256, 0);
                xyBg.Y = MathHelper.Clamp(xyBg.Y - slideStep, xyText.Y, 512);
                if (xyText.X == 0 && xyBg.Y == xyText.Y)
                    state = States.On;
            }
            else if (state == States.ComingOff)
            {
                xyText.X += slideStep;
                xyBg.Y += slideStep;
                if (xyText.X >= 256)
                {
                    state = States.Off;
                    introText = null;
                }
            }
        }

        private string StageText()
        {
            switch (stage)
            {
                case PlayingGame.States.Playing_SelectLand: return "flood some land";
                case PlayingGame.States.Playing_DoLandRemoval: return "flooding";
                case PlayingGame.States.Playing_SelectVolcano: return "drop a meteor";
                case PlayingGame.States.Playing_DoVolcano: return "meteor falling";
                case PlayingGame.States.Playing_UpdateItems: return "trees become rafts";
                case PlayingGame.States.Playing_MovePopulation: return "atlanteans move";
                case PlayingGame.States.Playing_TidalWave: return "tidal wave!";
                default: return "island complete!";
            }
        }

        public void Render(Gfx.Data gfx)
        {
            if (state == States.Off)
                return;

            string[] lines;
            if (introText != null)
                lines = introHidesStage ? new string[] { introText } : new string[] { introText, StageText() };
            else if (isCompleted)
                lines = new string[] { StageText(), "final score: " + score, "press a to continue" };
            else
                lines = new string[] { StageText(), "turns left: " + TurnsLeft, "score: " + score };

            int height = 8;
            foreach (string line in lines)
                height += (int)font.MeasureString(line).Y;
            gfx.CurrentSprites.Batch.Draw(texWhite, new Rectangle((int)xyBg.X, (int)xyBg.Y, 256, height), new Color(0, 0, 0, 160));

            Texture2D[] icons = new Texture2D[] { texStates, texClock, texScore };
            Vector2 xy = xyText + new Vector2(24, 4);
            for (int i = 0; i < lines.Length; i++)
            {
                if (introText == null)
                {
                    Rectangle source = new Rectangle((i == 0) ? (int)stage * 12 : 0, 0, 12, 12);
                    gfx.CurrentSprites.Batch.Draw(icons[i], new Vector2(xy.X - 16, xy.Y), source, Color.White);
                }
                Color color = (i == doFlash && timer % 30 < 15) ? Color.Yellow : Color.White;
                Txt.DrawOutlinedString(gfx, font, lines[i], xy, color);
                xy.Y += font.MeasureString(lines[i]).Y;
            }
        }
    }
}
