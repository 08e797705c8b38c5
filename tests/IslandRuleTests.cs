/*
 * Checks the island rules without the game loop. Build turns text rows into a 16 by 16 level of
 * three layers and joins the gameplay objects to it. Flood, Meteor and EndTurn then call each
 * object's Update until it reports done. Tests read tile heights, member states, items and the
 * score afterwards.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using RalneDor.Data;
using RalneDor.Gameplay;
using RalneDor.Gfx;
using Xunit;

namespace RalneDor.Tests
{
    /// <summary>
    /// The island rules, through the gameplay classes joined as PlayingGame joins them, on small
    /// islands drawn in text: ~ sea, s sandbar, b beach, g grass, w woods, m mountain; on grass,
    /// f c S k an atlantean by kind and T a tree; on the sea, R a raft and B a boat.
    /// </summary>
    public class IslandRuleTests
    {
        /// <summary>
        /// Set by Build for one island; every helper below needs Build to have run first.
        /// </summary>
        private Tutorial tutorial;
        private Osd osd;
        private Items items;
        private Population population;
        private LandDestruction landDestruction;
        private Volcano volcano;
        private TidalWave tidalWave;
        private Level level;
        /// <summary>
        /// Passed to every Update call; Build gives it an input manager and the audio manager.
        /// </summary>
        private Data.Update update = new Data.Update();

        private void Build(params string[] rows)
        {
            // The gameplay objects draw and play from these assets, so every texture and sfx name
            // must exist under Content.
            Assets assets = new Assets(new ContentManager { RootDirectory = "Content" });
            assets.LoadFont("debug", "fonts/debug");
            Preload.Textures(null, assets);
            foreach (string name in RalneDorGame.SfxNames)
                assets.LoadSfx(name, "sfx/" + name);
            AudioMngr audio = new AudioMngr(assets, new Options());
            update.Input = new InputMngr(null);
            update.Audio = audio;

            // Each object takes ones built before it, e.g. Population takes Items and TidalWave
            // takes LandDestruction, so this order is needed.
            tutorial = new Tutorial(assets);
            osd = new Osd(assets, audio);
            items = new Items(assets, osd, audio);
            population = new Population(assets, items, osd, audio);
            landDestruction = new LandDestruction(assets, population, osd, items, audio);
            volcano = new Volcano(assets, population, osd, items, audio);
            tidalWave = new TidalWave(assets, landDestruction, osd);

            level = new Level("test", "test");
            level.Tileset = assets.Tex("tileset_00");
            // Layer 0 holds terrain, layer 1 atlanteans and layer 2 trees and vessels.
            for (int layer = 0; layer < 3; layer++)
            {
                byte[][] tiles = new byte[16][];
                for (int y = 0; y < 16; y++)
                {
                    tiles[y] = new byte[16];
                    for (int x = 0; x < 16; x++)
                    {
                        // Cells past a row's end or below the last row read as sea, so short rows
                        // are padded with ~.
                        char c = (y < rows.Length && x < rows[y].Length) ? rows[y][x] : '~';
                        // Height is the place in ~sbgwm, from sea 0 to mountain 5; R and B sit at
                        // sea height 0, and any other letter, such as k, stands on grass at 3.
                        int height = "~sbgwm".IndexOf(c) >= 0 ? "~sbgwm".IndexOf(c) : "RB".IndexOf(c) >= 0 ? 0 : 3;
                        // Example for grass: (3 + 8) * 16 + 15 = 191; layer 1 gives f 16, c 32, S
                        // 48, k 64 and 0 for the rest, since Max turns IndexOf's -1 into 0; layer
                        // 2 gives T 1, R 2, B 3.
                        tiles[y][x] = (byte)(layer == 0 ? (height + 8) * 16 + 15 :
                            layer == 1 ? Math.Max(0, "fcSk".IndexOf(c) + 1) * 16 : Math.Max(0, " TRB".IndexOf(c)));
                    }
                }
                level.OriginalLayers.Add(tiles);
            }

            // Level.Init runs before each object's Init is given the level; Osd also needs the
            // tutorial set up just above.
            level.Init();
            tutorial.Init(level);
            osd.Init(level, tutorial);
            landDestruction.Init(level);
            volcano.Init(level);
            population.Init(level);
            items.Init(level);
            tidalWave.Init(level);
        }

        /// <summary>
        /// Each Update here returns true once its work has ended; 100000 calls without that fail
        /// the test instead of hanging it.
        /// </summary>
        private static void Run(Func<bool> step)
        {
            for (int i = 0; i < 100000; i++)
                if (step())
                    return;
            throw new Exception("never finished");
        }

        private void Flood(int x, int y)
        {
            landDestruction.DestroyLand(new Point(x, y), false);
            population.RecordToAvoid(new Point[] { new Point(x, y) });
            Run(() => landDestruction.Update(update, null, true, false, tutorial));
        }

        /// <summary>
        /// Tests aim the turn's meteor at open sea, such as (7, 7) or (8, 8), when it must not
        /// touch the island.
        /// </summary>
        private void Meteor(int x, int y)
        {
            volcano.DropRock(new Point(x, y));
            Run(() => volcano.Update(update, null, true, tutorial));
        }

        /// <summary>
        /// The rest of the turn, in PlayingGame's order: items, moves, and the tidal wave when due.
        /// </summary>
        private void EndTurn()
        {
            osd.MarkTurnOver();
            // Items are updated only when PrepareItemsIfNeeded says they have work this turn.
            if (items.PrepareItemsIfNeeded(population))
                Run(() => items.Update(true, population, tutorial));
            Run(() => population.Update(update, null, true, tutorial));
            if (osd.IsNextTurnTidalWave)
            {
                tidalWave.PrepareForSinking();
                Run(() =>
                {
                    // The wave advances first; until it is done, each LandDestruction call that
                    // reports done marks one more tile destroyed.
                    if (tidalWave.Update(tutorial))
                        return true;
                    if (landDestruction.Update(update, null, true, true, tutorial))
                        tidalWave.MarkTileAsDestroyed();
                    return false;
                });
            }
        }

        private PopulationMember At(int x, int y)
        {
            // Positions are in pixels, 16 to a tile, so tile (5, 2) is (80, 32); null means nobody
            // alive there.
            return population.Members.Find(m => m.X == x * 16 && m.Y == y * 16 && m.State == PopulationMember.States.Alive);
        }

        [Fact]
        public void FloodDrownsAndMeteorCrushes()
        {
            Build("~~~~~~~~", "~gggggg~", "~gfggk~~", "~gggggg~");
            PopulationMember farmer = At(2, 2);
            PopulationMember king = At(5, 2);

            Flood(2, 2);
            Meteor(5, 2);
            Meteor(6, 2);

            // The flooded tile ends at height 0 with its farmer Removed, while meteors leave
            // height 6 on the grass at (5, 2) and the sea at (6, 2), crushing the king.
            Assert.Equal(0, level.GetSceneryHeight(2, 2));
            Assert.Equal(PopulationMember.States.Removed, farmer.State);
            Assert.Equal(6, level.GetSceneryHeight(5, 2));
            Assert.Equal(PopulationMember.States.Crushed, king.State);
            Assert.Equal(6, level.GetSceneryHeight(6, 2));
            Assert.Equal(0, population.AliveCount);
        }

        [Fact]
        public void KingsMoveBeforeFarmersAndTheyStepAwayFromTheFlood()
        {
            Build("~~~~~~~~~", "~ggggggg~", "~ggggggg~", "~ggggggg~", "~ggggggg~", "~ggggggg~", "~ggggfgg~", "~ggggkgg~", "~ggggggg~");

            Flood(5, 8);
            EndTurn();

            // Type follows fcSk: the farmer, type 0, went north from (5, 6) to (5, 5), and the
            // king, type 3, went west from (5, 7) to (4, 7).
            Assert.NotNull(At(5, 5));
            Assert.Equal(0, At(5, 5).Type);
            Assert.Equal(3, At(4, 7).Type);
        }

        [Fact]
        public void WithinAKindTheWesternmostMovesFirstAndNobodyClimbsMoreThanOneStep()
        {
            Build("~~~~~~~~~", "~~~~~~~~~", "~~~~~~~~~", "~~~~~~~~~", "~~~mmm~~~", "~~mfgfm~~", "~~~bbb~~~", "~~~bbb~~~", "~~~~g~~~~");

            Flood(4, 8);
            EndTurn();

            // Farmers start at (3, 5) and (5, 5); the mountains at height 5 are two steps above
            // grass at 3, so the farmers can only reach the grass at (4, 5) or the beach below.
            Assert.NotNull(At(4, 5));
            Assert.NotNull(At(5, 6));
            Assert.Null(At(3, 6));
        }

        [Fact]
        public void AFloodedTreeBecomesARaftThatRescuesOneAndAMeteorOnItLosesTheirWorth()
        {
            Build("~~~~~~~~", "~ggcgg~~", "~gfTgg~~", "~ggggg~~", "~ggggg~~");

            Flood(3, 2);
            // Items are read in pixels, so tile (3, 2) is (48, 32); the flood alone leaves the
            // tree standing.
            Assert.Equal(Item.ItemTypes.Tree, items.GetItemAt(48, 32));
            Meteor(7, 7);
            EndTurn();

            // The turn's item step made the tree a raft; one atlantean boarded it for 200 points,
            // while the other stands at (1, 2).
            Assert.Equal(Item.ItemTypes.Raft, items.GetItemAt(48, 32));
            Assert.Equal(200, osd.Score);
            Assert.Equal(1, population.AliveCount);
            Assert.NotNull(At(1, 2));

            Meteor(3, 2);
            // A meteor on the raft removes it and takes back its 200 points.
            Assert.Equal(Item.ItemTypes.None, items.GetItemAt(48, 32));
            Assert.Equal(0, osd.Score);
        }

        [Fact]
        public void ABoatTakesFourAndNoMore()
        {
            Build("~~~~~g~~~", "~~~~ggg~~", "~~~~gfg~~", "~~~~ggg~~", "~~~~gfg~~", "~~~gfBfg~", "~~~~gfg~~", "~~~~ggg~~");

            // Each turn floods the next tile down column 5 from the top and drops its meteor at
            // sea; five farmers start around the boat at (5, 5).
            for (int turn = 0; turn < 3; turn++)
            {
                Flood(5, turn);
                Meteor(8, 8);
                EndTurn();
            }

            // Four boardings at 100 each give 400, and a fifth atlantean is left ashore at (4, 4).
            Assert.Equal(400, osd.Score);
            Assert.NotNull(At(4, 4));
        }

        [Fact]
        public void EveryFifthTurnTheNextHeightSinksAndAtTheEndThoseOnLandScore()
        {
            Build("~~~~~~~~~~", "~ssss~mmm~", "~sbbs~mkm~", "~ssss~mmm~");
            Point[] floods = new Point[] { new Point(2, 2), new Point(3, 2), new Point(1, 1), new Point(2, 1), new Point(3, 1) };

            foreach (Point flood in floods)
            {
                // The untouched sandbar at (4, 3) still reads height 1 before each turn, so no
                // earlier turn sank it.
                Assert.Equal(1, level.GetSceneryHeight(4, 3));
                Flood(flood.X, flood.Y);
                Meteor(1, 7);
                EndTurn();
            }
            // The fifth turn's wave sank height 1, taking (4, 3) to 0, while the mountain at (6,
            // 1) keeps height 5.
            Assert.Equal(0, level.GetSceneryHeight(4, 3));
            Assert.Equal(5, level.GetSceneryHeight(6, 1));
            Assert.Equal(20, osd.TurnsLeft);
            Assert.False(level.IsOnlyMountainsLeft);

            // Only the king at (7, 2) is left, and counting members still on land scores him 400.
            population.ScoreRemainingMembers();
            Assert.Equal(400, osd.Score);
        }
    }
}
