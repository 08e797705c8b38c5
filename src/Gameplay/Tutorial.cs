/*
 * Runs scripted tutorial levels. A level's tutorial index picks a script of message/command pairs,
 * and each step shows a fading text box. Each step can also mark turn stages for the game to skip,
 * pin forced flood and meteor targets, place arrow markers and request helper-display changes.
 * Init decides whether the tutorial is on and loads the script, and AdvanceInstructions then
 * clears per-step state before applying the next pair. A step advances on a play click once its
 * text has fully faded in, or after a counted number of MarkTurnCompleted calls. The game reads
 * the public flags, ShouldSkip, FreezeGame and PokeOsd, and calls RenderMain and RenderLast to
 * draw.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RalneDor.Data;
using RalneDor.Gfx;
using RalneDor.Gamestates;
using RalneDor.Utils;

namespace RalneDor.Gameplay
{
    public class Tutorial
    {
        /// <summary>
        /// One flag per turn stage the game can be told to skip; Count is not a stage and only
        /// sizes the skips array.
        /// </summary>
        public enum Skips { DoFlood, DoVolcano, Items, Population, BigFlood, Osd, Count }

        /// <summary>
        /// Caps how many markers can be shown at once; SetArrow silently drops any marker beyond
        /// this.
        /// </summary>
        const int arrowMax = 32;
        /// <summary>
        /// Parallel arrays indexed by marker slot: tile position, sprite code and tint.
        /// </summary>
        Point[] arrows = new Point[arrowMax];
        /// <summary>
        /// A value of -1 marks a free slot, 8 is a move marker drawn in RenderMain, and 0..3 select
        /// pointer sprites drawn in RenderLast.
        /// </summary>
        int[] arrowDirs = new int[arrowMax];
        Color[] arrowCols = new Color[arrowMax];

        /// <summary>
        /// Alternating entries: even indices hold the message (null shows no text box), odd indices
        /// hold the pipe-separated command list for that message.
        /// </summary>
        string[] instructions;
        /// <summary>
        /// Counts pairs, not array entries, and is -1 before the first step so the first
        /// AdvanceInstructions lands on pair 0.
        /// </summary>
        int instructionIdx;
        bool advanceOnButton;
        /// <summary>
        /// Turns still to play before the next step; 0 means the step is not waiting on turns.
        /// </summary>
        int advanceOnTurnX;
        /// <summary>
        /// Indexed by (int)Skips and sized by Skips.Count; every flag is cleared at the start of
        /// each step.
        /// </summary>
        bool[] skips;

        /// <summary>
        /// Set by force_osd and kept across steps, because only a full Reset clears it.
        /// </summary>
        public bool ForceOsd;
        public bool WantsQuit;
        public bool WantsEndlessLevels;
        public bool AllowWin;
        public bool PreventNormalOsdAtStart;
        public bool KillOsdNow;
        /// <summary>
        /// Tile the player is steered to flood; Reset puts it at (-1, -1) whenever a step does not
        /// name one.
        /// </summary>
        public Point ForceFlood;
        public Point ForceVolcano;

        private SpriteFont font;
        private Texture2D texWhite;
        private Texture2D texTut;
        private Assets assets;

        private bool isOn;
        /// <summary>
        /// Pending requests set by osd_on/osd_off and consumed by PokeOsd once the display reaches
        /// a matching state.
        /// </summary>
        private bool osdRequestingOn;
        private bool osdRequestingOff;
        /// <summary>
        /// Passed to the display on every PokeOsd call; it is -1 after a full reset, and the
        /// scripts set 0, 1 or 2.
        /// </summary>
        private int osdRequestFlash;
        /// <summary>
        /// Cycles 0..29, and drives the two-frame blink of every marker.
        /// </summary>
        private int arrowTimer;

        private string text;
        /// <summary>
        /// Fade-in alpha for the message, from 0 to 255; a button press only advances once this
        /// reaches 255.
        /// </summary>
        private int textBlendTimer;
        private Color textColor;
        private Color textColorBg;

        /// <summary>
        /// A full reset comes first so flags, the step index and OSD requests from a previous
        /// tutorial do not carry over; an index outside 0..5 matches no case and leaves
        /// instructions null.
        /// </summary>
        private void InitTutorial(int idx)
        {
            this.Reset(true); // full

            switch (idx)
            {
                case 0: InitTut0(); break;
                case 1: InitTut1(); break;
                case 2: InitTut2(); break;
                case 3: InitTut3(); break;
                case 4: InitTut4(); break;
                case 5: InitTut5(); break;
            }
        }

        /// <summary>
        /// Every InitTutN sets WantsEndlessLevels after InitTutorial's full reset has cleared it,
        /// then loads the first pair.
        /// </summary>
        private void InitTut0()
        {
            // Commands split on '|' and arguments on ','. For example,
            // "force_flood,2,12|advance_on,next_turn,1" pins the flood at tile (2, 12) and waits
            // for one completed turn.
            this.instructions = new string[]
            {
                "tutorial started!\n\nuse the a button to progress the tutorial.\nuse the start button to pause the game.",
                "prevent_normal_osd_at_start|advance_on,button",

                "this island is a part of atlantis. isn't it lovely and\nsweet looking? it has nice beaches and woods.\n\nit's a shame it has to disappear...",
                "advance_on,button",

                "you are tasked with destroying the islands\nusing flooding and meteors to ruin it.\n\ngo on, click above the arrow to flood!",
                "advance_on,button",

                null,
                "skip_all|unskip,flood|force_flood,2,12|advance_on,next_turn,1",

                "the atlanteans will try to run away from the\nsite of the flooding as they are scared of the sea!\n\nlet's see that happen now... run, boys, run!",
                "advance_on,button",

                null,
                "skip_all|unskip,population|advance_on,next_turn,1",

                "let's try that again!",
                "advance_on,button",

                null,
                "skip_all|unskip,flood,population|force_flood,4,6|advance_on,next_turn,1",

                "you also drop meteors. as they are high ground\nthe atlanteans do not run away from them.\n\nclick above the arrow to drop a meteor!",
                "advance_on,button",

                null,
                "skip_all|unskip,volcano|force_volcano,13,7|advance_on,next_turn,1",

                "let's try that once again!",
                "advance_on,button",

                null,
                "skip_all|unskip,volcano|force_volcano,5,13|advance_on,next_turn,1",

                "although it's your job to destroy the island, you\nstill pity the predictable and stupid atlanteans.\n\nso this game is all about you rescuing them!",
                "advance_on,button",

                "but how to rescue them, when the island is\nalways sinking?\n\nsee it sink...\n",
                "advance_on,button",

                null,
                "skip_all|unskip,bigflood|advance_on,next_turn,25",

                "oops! it's too late for that lot!\n\nyour meteors survived the flooding, though.\nthis is significant. they did not die in vain!",
                "advance_on,button",

                "feel free to dive into the game without looking \nat all the tutorials... it's not that hard!\n",
                "advance_on,button",

                "tutorial completed",
                "advance_on,button",

                null,
                "quit",
            };

            // Must come after the full Reset in InitTutorial, which would otherwise clear it.
            this.WantsEndlessLevels = true;

            // Shows the first message and applies its commands; without this call the tutorial
            // would sit with no step loaded.
            this.AdvanceInstructions();
        }

        private void InitTut1()
        {
            // Messages are shown as given, with '\n' line breaks, inside the fixed 256x64 box
            // drawn by RenderLast.
            this.instructions = new string[]
            {
                "these islands sink quickly, and you only have\n25 turns before they are gone completely. \nquite a lot happens in one turn, so let's look\nat your new best friend...",
                "prevent_normal_osd_at_start|advance_on,button",

                "say hello to the helper display that just\nappeared.\n\nyou will see this between every stage.",
                "force_osd,true|osd_on|advance_on,button",
                
                "the top line tells you what stage you are at.\n\nright now it's saying you should go flood\nsome land.",
                "osd_flash,0|advance_on,button",

                "the middle line tells you how many turns left\nyou have before the island is flooded.\n\nall levels start by giving you 25 turns.",
                "osd_flash,1|advance_on,button",

                "the bottom line tells you your current score.\nrescue atlanteans to increase it.\n\ndon't feel bad about having 0 now though!",
                "osd_flash,2|advance_on,button",

                "when playing, press either the a or the b\nbuttons to make the helper disappear.\n\nplay four guided turns and learn the stages!\n",
                "osd_off|osd_flash,-1|advance_on,button",

                null,
                "force_flood,14,12|force_volcano,11,4|force_osd,false|advance_on,next_turn,1",

                null,
                "force_flood,9,12|force_volcano,9,2|advance_on,next_turn,1",

                null,
                "force_flood,2,6|force_volcano,7,2|advance_on,next_turn,1",

                null,
                "force_flood,1,12|force_volcano,10,2|advance_on,next_turn,1",

                "every 5 turns an extra stage occurs where\nthe entire island sinks a bit! play this\nturn and watch the blue sandbars, as well\nas the poor atlanteans stuck on it!",
                "advance_on,button",

                null,
                "force_flood,1,6|force_volcano,10,5|advance_on,next_turn,1",

                "in five more turns the beaches will sink, then\nthe grass, then the woods, and then finally\nthe mountains!\nonly your meteors will be left after 25 turns.",
                "advance_on,button",

                "you can always press the b button to bring up\nthe helper midgame.\n\nremember the order of stages in a turn!",
                "advance_on,button",

                "tutorial completed",
                "advance_on,button",

                null,
                "quit",
            };

            this.WantsEndlessLevels = false;

            this.AdvanceInstructions();
        }

        private void InitTut2()
        {
            this.instructions = new string[]
            {
                "there are simple rules of where you can\nflood and drop a meteor.\n\nyou can flood anywhere that isn't sea...",
                "advance_on,button",

                "...and you can drop a meteor anywhere that\nisn't already a meteor. this includes the sea!\n\nremind yourself of how to do both.",
                "advance_on,button",

                null,
                "force_flood,3,8|force_volcano,14,5|advance_on,next_turn,1",

                null,
                "force_flood,7,13|force_volcano,11,11|advance_on,next_turn,1",

                "watch how floods and meteors react with the\natlanteans.\n\ni hope you have a strong stomach.",
                "advance_on,button",

                null,
                "force_flood,6,8|force_volcano,6,10|advance_on,next_turn,1",

                "ouch :(\n\nnow see how they react with the trees.",
                "advance_on,button",

                null,
                "force_flood,9,8|force_volcano,9,10|advance_on,next_turn,1",

                "ooh, that might be useful to remember.\n\nyou can't flood a boat, but you sure can drop a\nrock on it!",
                "advance_on,button",

                null,
                "force_flood,1,9|force_volcano,8,7|advance_on,next_turn,1",

                "you may be sad to hear you can drop rocks on\nboats and rafts that are carrying people as well.\n\nthat guy on the boat - show him who's boss!",
                "advance_on,button",

                null,
                "force_flood,3,10|force_volcano,13,8|advance_on,next_turn,1",

                "oh dear.\nthat's another island with no one rescued.\n\nstill, there's always the next one!",
                "advance_on,button",

                "tutorial completed",
                "advance_on,button",

                null,
                "quit",
            };

            this.WantsEndlessLevels = false;

            this.AdvanceInstructions();
        }

        /// <summary>
        /// Pointer arrows here come from arrow_p, whose first argument selects one of four pointer
        /// sprites, followed by tile x and y.
        /// </summary>
        private void InitTut3()
        {
            this.instructions = new string[]
            {
                "let's make some score. rescuing people\ngets you points. getting people onto\nboats and rafts is one way to score points.\n",
                "advance_on,button",

                null,
                "force_flood,11,3|force_volcano,14,12|advance_on,next_turn,1",

                "but quick, look at the different types of\natlanteans.\n\nthese farmers are 100 points each.\n",
                "arrow_p,0,2,8|arrow_p,3,12,11|arrow_p,0,12,14|arrow_p,3,9,12|advance_on,button",

                null,
                "arrow_reset|force_flood,8,5|force_volcano,14,10|advance_on,next_turn,1",

                "next time you see your score it will show 100\npoints for the rescued farmer in the boat.\n\nthese civilians are 200 points each.\n",
                "arrow_p,0,2,10|arrow_p,1,11,13|arrow_p,3,13,12|arrow_p,3,8,10|advance_on,button",

                null,
                "arrow_reset|force_flood,11,4|force_volcano,13,9|advance_on,next_turn,1",

                "next time you see your score it will show 300\npoints for the rescued farmer and civilian.\n\nthese soldiers are 300 points each.\n",
                "arrow_p,0,2,12|arrow_p,1,11,12|arrow_p,2,13,14|arrow_p,3,12,10|advance_on,button",

                null,
                "arrow_reset|force_flood,7,2|force_volcano,11,10|advance_on,next_turn,1",

                "next time you see your score it will show 600\npoints for the farmer, civilian and soldier.\n\nthese kings are 400 points each!\n",
                "arrow_p,0,2,14|arrow_p,3,10,11|arrow_p,0,13,14|arrow_p,1,12,8|advance_on,button",

                null,
                "arrow_reset|force_flood,13,3|force_volcano,11,9|advance_on,next_turn,1",

                "now you have 1000 points, from rescuing one of\nevery type of atlantean! woohoo!\n\nit's a shame you can lose points as well...\n",
                "advance_on,button",

                null,
                "arrow_reset|force_flood,10,10|force_volcano,1,9|advance_on,next_turn,1",

                "your score is now 800 points. you lost 200 for\nsinking the boat with the civilian in it.\n\ntry not to do that.\n",
                "advance_on,button",

                null,
                "arrow_reset|force_flood,12,14|force_volcano,1,13|advance_on,next_turn,1",

                "your score is now 400 points. you lost 400 for\nsinking the boat with the king in it.\n\ntry to do that even less.\n",
                "advance_on,button",

                "those without boats had better be on top of\na meteor after the rest of the island has sunk.\n\nunless one of them is near a tree...\n",
                "advance_on,button",

                null,
                "force_flood,14,13|force_volcano,10,13|advance_on,next_turn,1",

                "a raft can only rescue one atlantean, while\nboats can rescue up to four! (hint, hint)\n\njust for now, let's speed up time a bit.",
                "kill_osd|advance_on,button",

                null,
                "skip_all|unskip,bigflood,item|advance_on,next_turn,9",

                "continue trying to build higher ground and\nremove lower ground to help the atlanteans.\n",
                "unskip_all|advance_on,button",

                null,
                "force_flood,13,13|force_volcano,9,9|advance_on,next_turn,1",

                null,
                "force_flood,11,13|force_volcano,10,12|advance_on,next_turn,1",

                null,
                "force_flood,13,14|force_volcano,12,8|advance_on,next_turn,1",

                null,
                "force_flood,11,14|force_volcano,12,7|advance_on,next_turn,1",

                null,
                "force_flood,14,11|force_volcano,13,12|advance_on,next_turn,1",

                null,
                "force_flood,12,13|force_volcano,10,9|advance_on,next_turn,1",

                null,
                "force_flood,12,10|force_volcano,13,10|advance_on,next_turn,1",

                "the mountains will flood this turn, so make sure\nall atlanteans are on a meteor, boat or raft.\n\n",
                "unskip_all|advance_on,button",

                "once only meteors remain, any atlanteans\non dry land are scored and the level is complete.\n\nif you score well, pat yourself on the back.\n",
                "unskip_all|allow_win|advance_on,button",

                null,
                "force_flood,13,11|force_volcano,12,9|advance_on,next_turn,1",

                "hurrah! you finally rescued some\natlanteans, and scored 3400 points.",
                "force_osd,true|osd_off|advance_on,button",

                "tutorial completed",
                "advance_on,button",

                null,
                "quit",
            };

            this.WantsEndlessLevels = false;

            this.AdvanceInstructions();
        }

        /// <summary>
        /// Steps that play a turn repeat their arrow_m markers, because AdvanceInstructions clears
        /// all arrows before applying each new pair.
        /// </summary>
        private void InitTut4()
        {
            this.instructions = new string[]
            {
                "atlanteans always move in an entirely\npredictable manner.\n\nthey always try to move away from the flood.",
                "arrow_m,4,5|arrow_m,4,9|arrow_m,2,7|arrow_m,6,7|arrow_m,10,7|advance_on,button",

                null,
                "arrow_m,4,5|arrow_m,4,9|arrow_m,2,7|arrow_m,6,7|arrow_m,10,7|force_flood,4,7|force_volcano,4,7|advance_on,next_turn,1",

                "if atlanteans only ever have one valid move\nthey must take it, even if it is backwards.\n\ncheck out where this guy will move to...",
                "arrow_p,3,1,7|arrow_m,3,7|advance_on,button",

                null,
                "arrow_m,3,7|force_flood,4,7|force_volcano,4,7|advance_on,next_turn,1",

                "those directly to the north, east, south or\nwest always try first to move in the opposite\ndirection.\nwatch this farmer...",
                "arrow_p,3,10,7|arrow_m,12,7|advance_on,button",

                null,
                "arrow_m,12,7|force_flood,4,7|force_volcano,4,7|advance_on,next_turn,1",

                "atlanteans aren't climbers, and can only move\nsomewhere if it is either the same height, or the\nnext height up or down. look at the island at the\nbottom of the screen.",
                "arrow_p,1,3,12|arrow_p,1,12,12|advance_on,button",

                "the lands in increasing order of height are:\nsandbar, beach, grass, woods, mountain, and\nthen meteor. this guy can't reach the mountain\nfrom the grass, so must turn back.",
                "arrow_p,2,9,7|arrow_m,7,7|advance_on,button",

                null,
                "arrow_m,7,7|force_flood,4,7|force_volcano,4,7|advance_on,next_turn,1",

                "those positioned diagonally from the flood have\na choice of two directions first. They prefer to\nkeep to higher ground.\nwatch these guys...",
                "arrow_p,0,7,6|arrow_p,3,6,9|arrow_m,7,4|arrow_m,8,9|advance_on,button",

                null,
                "arrow_m,7,4|arrow_m,8,9|force_flood,4,7|force_volcano,4,7|advance_on,next_turn,1",

                "trees are solid obstacles, so atlanteans\nwill go around them.",
                "arrow_p,0,7,5|arrow_p,3,7,9|arrow_m,7,3|arrow_m,9,9|advance_on,button",

                null,
                "arrow_m,7,3|arrow_m,9,9|force_flood,4,7|force_volcano,4,7|advance_on,next_turn,1",

                "pretty soon you will be able to make all the\nlittle guys dance for you!",
                "advance_on,button",

                "tutorial completed",
                "advance_on,button",

                null,
                "quit",
            };

            this.WantsEndlessLevels = false;

            this.AdvanceInstructions();
        }

        /// <summary>
        /// The same flood and meteor tile is forced on both turn stages, as in InitTut4.
        /// </summary>
        private void InitTut5()
        {
            this.instructions = new string[]
            {
                "atlanteans live by respect and order, so\nthey let all kings move first, then soldiers,\nthen civilians, then lastly farmers.\n",
                "advance_on,button",

                "identical atlanteans don't move all at the same\ntime, but those further north move first, with\nthose further west being used as a tie-breaker.\nwatch the beaches and see the results.",
                "arrow_p,2,7,10|arrow_p,2,7,12|arrow_p,2,7,14|arrow_p,3,8,10|arrow_p,3,8,12|arrow_p,3,8,14|advance_on,button",

                null,
                "force_flood,8,13|force_volcano,8,13|advance_on,next_turn,1",

                "was that what you expected?\n\nit may seem random, but it is entirely\npredictable. do it once more!",
                "arrow_p,2,7,10|arrow_p,2,7,12|arrow_p,2,7,14|arrow_p,3,8,10|arrow_p,3,8,12|arrow_p,3,8,14|advance_on,button",

                null,
                "force_flood,8,13|force_volcano,8,13|advance_on,next_turn,1",

                "this next rule is subtle but important.\natlanteans are often faced with more than\none equally preferable choice. \n",
                "advance_on,button",

                "when this is the case, they choose by\nprefering the directions in this order - \nnorth, west, east, and lastly south.\nwatch these four guys on the big island.",
                "arrow_p,0,3,4|arrow_p,0,11,4|arrow_p,2,3,6|arrow_p,3,10,6|arrow_m,3,2|arrow_m,11,2|arrow_m,1,6|arrow_m,12,6|advance_on,button",

                null,
                "arrow_m,3,2|arrow_m,11,2|arrow_m,1,6|arrow_m,12,6|force_flood,7,5|force_volcano,7,5|advance_on,next_turn,1",

                "the most important rule is if an atlantean is right\nnext to a boat or raft that can rescue them then\nthey will always jump on board.\n\n",
                "advance_on,button",

                null,
                "force_flood,6,8|force_volcano,10,5|advance_on,next_turn,1",

                "congratulations!\n\nwith all this knowledge you should be\nrescuing at least dozens of atlanteans! woo!\n",
                "advance_on,button",

                "tutorial completed",
                "advance_on,button",

                null,
                "quit",
            };

            this.WantsEndlessLevels = false;

            this.AdvanceInstructions();
        }

        /// <summary>
        /// Looks up one stage flag; the flags only change when a step is applied, so the answer
        /// holds for that whole step.
        /// </summary>
        public bool ShouldSkip(Skips skip)
        {
            return this.skips[(int)skip];
        }

        public bool IsOn { get { return this.isOn; } }

        /// <summary>
        /// True only while a message is showing; steps with a null message leave the game running
        /// so the forced turn can be played.
        /// </summary>
        public bool FreezeGame { get { return this.isOn && (this.text != null); } }

        public Tutorial(Assets assets)
        {
            this.assets = assets;
            this.font = assets.Font("debug");
            this.texWhite = assets.Tex("white");
            this.texTut = assets.Tex("tutorial_00");
            // Sized by Skips.Count so every enum stage has a slot; all start false.
            this.skips = new bool[(int)Skips.Count];
        }

        public void Init(Level level)
        {
            // A TutorialIdx of -1 turns the tutorial off, and InitTutorial then matches no script,
            // so Update and the renderers have nothing to do.
            this.isOn = (level.TutorialIdx != -1);
            this.InitTutorial(level.TutorialIdx);
        }

        /// <summary>
        /// Called with the display's current state and returns the state to use. A request waits,
        /// still pending, until the display is fully Off (for on) or fully On (for off), and is
        /// cleared once honoured.
        /// </summary>
        public Osd.States PokeOsd(Update update, Osd osd, Osd.States state)
        {
            // Copied every call, so an osd_flash command takes effect on the next poke without
            // further requests.
            osd.doFlash = this.osdRequestFlash;

            if (this.osdRequestingOn && (state == Osd.States.Off))
            {
                // Resets the text and background positions before the ComingOn state starts moving
                // them.
                osd.xyText = new Vector2(-256.0f, 80.0f);
                osd.xyBg = new Vector2(0.0f, 336.0f);
                state = Osd.States.ComingOn;
                this.osdRequestingOn = false;
            }
            else if (this.osdRequestingOff && (state == Osd.States.On))
            {
                state = Osd.States.ComingOff;
                this.osdRequestingOff = false;
            }

            // Unchanged when no request matches, so the display's own state machine continues as
            // before.
            return state;
        }

        /// <summary>
        /// Nothing runs while the tutorial is off, including the arrow blink and button handling.
        /// </summary>
        public void Update(Update update, StateMngr stateMngr)
        {
            if (this.isOn)
            {
                // The blink has a 30-update period: RenderMain and RenderLast use one frame for
                // timer values 15..29 and the other for 0..14.
                this.arrowTimer = (this.arrowTimer + 1) % 30;

                this.UpdateTutorial(update, stateMngr);
            }
        }

        /// <summary>
        /// Draws only move markers (code 8), in the main pass, so they sit under whatever
        /// RenderLast draws later.
        /// </summary>
        public void RenderMain(Gfx.Data gfx, PlayingGame.States state)
        {
            for (var i = 0; i < arrowMax; i++)
            {
                var dir = this.arrowDirs[i];
                var col = this.arrowCols[i];

                if (dir == 8)
                {
                    // For code 8 this gives source x = (8 % 4) * 16 = 0 and y = (8 / 4) * 16 = 32,
                    // plus 16 on the alternate blink frame, so y is 32 or 48.
                    var sourceRect = new Rectangle((dir % 4) * 16, (dir / 4) * 16 + ((this.arrowTimer >= 15) ? 0 : 16), 16, 16);
                    // Tile coordinates become pixels at 16 per tile, so tile (4, 7) is drawn at
                    // (64, 112).
                    var destRect = new Rectangle(arrows[i].X * 16, arrows[i].Y * 16, 16, 16);
                    gfx.CurrentSprites.Batch.Draw(this.texTut, destRect, sourceRect, col);
                }
            }
        }

        /// <summary>
        /// Draws the forced-target markers, the message box and the pointer arrows, in that order,
        /// so the arrows sit on top of the box.
        /// </summary>
        public void RenderLast(Gfx.Data gfx, PlayingGame.States state)
        {
            // The two state checks cannot both match, so at most one forced-target marker is drawn
            // per frame.
            if (state == PlayingGame.States.Playing_SelectLand)
            {
                var sourceRect = new Rectangle(0, (arrowTimer >= 15) ? 0 : 16, 16, 16);
                // While land is selected, the forced target is drawn one tile below the chosen
                // cell. This matches the script text asking the player to "click above the arrow".
                // While ForceFlood is (-1, -1) the marker lands off-screen at x = -16.
                var destRect = new Rectangle(ForceFlood.X * 16, ForceFlood.Y * 16 + 16, 16, 16);
                gfx.CurrentSprites.Batch.Draw(this.texTut, destRect, sourceRect, Color.Magenta);
            }

            if (state == PlayingGame.States.Playing_SelectVolcano)
            {
                var sourceRect = new Rectangle(0, (arrowTimer >= 15) ? 0 : 16, 16, 16);
                // Uses the same blinking sprite and magenta tint as the flood marker.
                var destRect = new Rectangle(ForceVolcano.X * 16, ForceVolcano.Y * 16 + 16, 16, 16);
                gfx.CurrentSprites.Batch.Draw(this.texTut, destRect, sourceRect, Color.Magenta);
            }

            // Both colours start fully transparent after each Reset and are faded in by
            // UpdateTutorial, so a new message appears gradually.
            if (this.text != null)
            {
                // A half-transparent black box (alpha 128) across the top-left 256x64 pixels sits
                // behind the outlined text.
                var destRect = new Rectangle(0, 0, 256, 64);
                gfx.CurrentSprites.Batch.Draw(this.texWhite, destRect, new Color(0, 0, 0, 128));

                var xy = new Vector2(8, 6);
                Txt.DrawOutlinedString(gfx, this.font, text, xy, this.textColor, this.textColorBg);
                xy.Y += 12;
            }

            for (var i = 0; i < arrowMax; i++)
            {
                var dir = this.arrowDirs[i];
                var col = this.arrowCols[i];

                // Skips free slots (-1) and move markers, which RenderMain has already drawn.
                if ((dir >= 0) && (dir != 8))
                {
                    // For arrow_p,3,12,11 the source rectangle is at x = 48, y = 0 (or 16 on the
                    // alternate frame), and the destination is (192, 176).
                    var sourceRect = new Rectangle((dir % 4) * 16, (dir / 4) * 16 + ((this.arrowTimer >= 15) ? 0 : 16), 16, 16);
                    var destRect = new Rectangle(arrows[i].X * 16, arrows[i].Y * 16, 16, 16);
                    gfx.CurrentSprites.Batch.Draw(this.texTut, destRect, sourceRect, col);
                }
            }
        }

        /// <summary>
        /// Marks every slot free; RenderMain and RenderLast treat -1 as nothing to draw.
        /// </summary>
        private void ResetArrows()
        {
            for (var i = 0; i < arrowMax; i++)
                this.arrowDirs[i] = -1;
        }

        /// <summary>
        /// Takes the first free slot and stores position, code and colour together so the slot
        /// stays consistent. With isNormal false the code is shifted by 4, and if all 32 slots are
        /// taken the marker is dropped.
        /// </summary>
        private void SetArrow(int dir, int x, int y, bool isNormal, Color color)
        {
            if (!isNormal)
                dir += 4;

            for (var i = 0; i < arrowMax; i++)
            {
                if (this.arrowDirs[i] == -1)
                {
                    this.arrowDirs[i] = dir;
                    this.arrows[i].X = x;
                    this.arrows[i].Y = y;
                    this.arrowCols[i] = color;
                    return;
                }
            }
        }

        /// <summary>
        /// A partial reset runs between steps and clears only per-step state. A full reset also
        /// clears the script, the step index, the OSD requests and the flags that must survive from
        /// step to step, such as AllowWin, ForceOsd and WantsQuit.
        /// </summary>
        private void Reset(bool isFullReset)
        {
            if (isFullReset)
            {
                this.AllowWin = false;
                this.ForceOsd = false;
                this.WantsQuit = false;
                this.WantsEndlessLevels = false;

                // -1 so the next AdvanceInstructions increments to pair 0.
                this.instructionIdx = -1;
                this.instructions = null;

                this.osdRequestingOn = false;
                this.osdRequestingOff = false;
                this.osdRequestFlash = -1;
            }

            // Restarting the fade at 0 makes each new message blend in from invisible.
            this.textBlendTimer = 0;
            this.textColor = Color.TransparentBlack;
            this.textColorBg = Color.TransparentBlack;
            // Cleared every step, so prevent_normal_osd_at_start only holds during the step that
            // sets it.
            this.PreventNormalOsdAtStart = false;

            this.ResetArrows();

            // Clearing the skips each step means skip_all and unskip last only for their own step;
            // a later step that needs them must repeat them.
            this.SetSkipAll(false);
            this.advanceOnButton = false;
            this.advanceOnTurnX = 0;
            // Both targets return to (-1, -1) unless the new step's commands set them again.
            this.ForceFlood = new Point(-1, -1);
            this.ForceVolcano = new Point(-1, -1);
        }

        /// <summary>
        /// Called once per finished turn. With "advance_on,next_turn,25" the counter runs 25 -&gt;
        /// 0 over 25 calls, and the 25th call moves to the next step; when the counter is 0 nothing
        /// happens.
        /// </summary>
        public void MarkTurnCompleted()
        {
            if (this.advanceOnTurnX > 0)
            {
                this.advanceOnTurnX--;

                if (this.advanceOnTurnX <= 0)
                    this.AdvanceInstructions();
            }
        }

        private void UpdateTutorial(Update update, StateMngr stateMngr)
        {
            // Only a play click counts, and only in steps that set advance_on,button.
            if (this.advanceOnButton && (update.Input.Mouse.IsPressed(UserMouse.Inputs.PlayClick)))
            {
                // A visible message must have fully faded in (timer 255) before a click moves on,
                // so early clicks are ignored; with no message a click advances at once.
                if ((this.text == null) || ((this.text != null) && (this.textBlendTimer == 255)))
                    this.AdvanceInstructions();
            }

            if ((this.text != null) && (this.textBlendTimer < 255))
            {
                // Steps of 8 reach the clamp after 32 updates: 248 + 8 = 256, which is clamped to
                // 255.
                this.textBlendTimer += 8;
                if (this.textBlendTimer > 255)
                    this.textBlendTimer = 255;
                // Text and outline share the same alpha, so both fade in together.
                this.textColor = new Color(255, 255, 255, (byte)this.textBlendTimer);
                this.textColorBg = new Color(0, 0, 0, (byte)this.textBlendTimer);
            }
        }

        /// <summary>
        /// Moves to the next pair: it clears per-step state, shows the message and applies each
        /// command in order. Later commands in the same list override earlier ones for the same
        /// setting.
        /// </summary>
        private void AdvanceInstructions()
        {
            // Must run before the commands are parsed, otherwise this step's settings would be
            // wiped.
            this.Reset(false);
            this.instructionIdx++;

            // Past the last pair the tutorial switches off. For a 4-entry script, step index 2
            // gives 4 >= 4, so the tutorial ends after two steps.
            if ((this.instructionIdx * 2) >= this.instructions.Length)
            {
                this.isOn = false;
                return;
            }

            // A null message here is what lets FreezeGame release the game for turn-driven steps.
            this.text = this.instructions[this.instructionIdx * 2]; // message

            var cmds = this.instructions[this.instructionIdx * 2 + 1].Split('|');
            foreach (var cmd in cmds)
            {
                // c[0] is the command name and the rest are its arguments. A malformed number
                // makes int.Parse or bool.Parse throw, a missing argument throws on the index, and
                // an unknown name matches no case and is ignored.
                var c = cmd.Split(',');
                switch (c[0])
                {
                    // main
                    case "advance_on": if (c[1] == "button") { this.advanceOnButton = true; } else { if (c[1] == "next_turn") this.advanceOnTurnX = int.Parse(c[2]); } break;

                    // Coordinates are in tiles, matching the 16-pixel grid used when the marker is
                    // drawn.
                    case "force_flood": this.ForceFlood = new Point(int.Parse(c[1]), int.Parse(c[2])); break;
                    case "force_volcano": this.ForceVolcano = new Point(int.Parse(c[1]), int.Parse(c[2])); break;

                    // skip_all is usually followed by unskip, so only the listed stages run during
                    // that step.
                    case "skip_all": this.SetSkipAll(true); break;
                    case "unskip_all": this.SetSkipAll(false); break;
                    // Several stage names can follow one command, such as
                    // "unskip,flood,population"; each is applied through SetSkip.
                    case "skip": for (var j = 1; j < c.Length; j++) this.SetSkip(c[j], true); break;
                    case "unskip": for (var j = 1; j < c.Length; j++) this.SetSkip(c[j], false); break;
                    
                    // bool.Parse accepts "true" or "false" regardless of case.
                    case "force_osd": this.ForceOsd = bool.Parse(c[1]); break;
                    // Only raises a request; PokeOsd applies it when the display's state allows.
                    case "osd_on": this.osdRequestingOn = true; break;
                    case "osd_off": this.osdRequestingOff = true; break;
                    case "osd_flash": this.osdRequestFlash = int.Parse(c[1]); break;

                    // Clears only markers placed earlier in the same command list, since the
                    // partial Reset has already cleared the previous step's markers.
                    case "arrow_reset": this.ResetArrows(); break;
                    // Pointer arrows take their sprite from the first argument and are tinted
                    // cyan.
                    case "arrow_p": this.SetArrow(int.Parse(c[1]), int.Parse(c[2]), int.Parse(c[3]), true, Color.Cyan); break;
                    // Move markers always use code 8, are tinted white and are drawn by
                    // RenderMain.
                    case "arrow_m": this.SetArrow(8, int.Parse(c[1]), int.Parse(c[2]), true, Color.White); break;

                    // Only raises the flag; this class does not end the tutorial here.
                    case "quit": this.WantsQuit = true; break;
                    case "allow_win": this.AllowWin = true; break;
                    case "prevent_normal_osd_at_start": this.PreventNormalOsdAtStart = true; break;
                    
                    // Nothing in Reset clears this flag.
                    case "kill_osd": this.KillOsdNow = true; break;
                }
            }
        }

        /// <summary>
        /// Loops up to Skips.Count, so every stage flag is set the same way.
        /// </summary>
        private void SetSkipAll(bool isSkip)
        {
            for (var i = 0; i < (int)Skips.Count; i++)
                this.skips[i] = isSkip;
        }

        /// <summary>
        /// Maps script names to stage flags; "item" sets Items, and any unlisted name is ignored
        /// without error.
        /// </summary>
        private void SetSkip(string skipName, bool isSkip)
        {
            switch (skipName)
            {
                // main
                case "flood": this.skips[(int)Skips.DoFlood] = isSkip; break;
                case "volcano": this.skips[(int)Skips.DoVolcano] = isSkip; break;

                case "bigflood": this.skips[(int)Skips.BigFlood] = isSkip; break;
                case "population": this.skips[(int)Skips.Population] = isSkip; break;
                case "item": this.skips[(int)Skips.Items] = isSkip; break;
                case "osd": this.skips[(int)Skips.Osd] = isSkip; break;
            }
        }
    }
}
