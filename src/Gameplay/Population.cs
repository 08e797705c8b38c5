using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RalneDor.Data;
using RalneDor.Gamestates;
using RalneDor.Gfx;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// The island's atlanteans, at pixel positions. In the move stage every living one takes one
    /// step away from the last flood, one after another: kings first, then soldiers, civilians and
    /// farmers, and within a kind the northernmost first, the westernmost breaking ties.
    /// </summary>
    public class Population
    {
        public List<PopulationMember> Members = new List<PopulationMember>();

        private Items items;
        private Osd osd;
        private AudioMngr audio;
        private Level level;
        private Point[] toAvoid = new Point[1];
        private List<MovingMember> moving;
        private int movingIdx;
        private Random random = new Random();

        public Population(Assets assets, Items items, Osd osd, AudioMngr audio)
        {
            this.items = items;
            this.osd = osd;
            this.audio = audio;
        }

        /// <summary>
        /// People layer bytes are 16 times (type + 1).
        /// </summary>
        public void Init(Level level)
        {
            this.level = level;
            Members.Clear();
            moving = null;
            for (int y = 0; y < level.H; y++)
                for (int x = 0; x < level.W; x++)
                    if (level.Layers[1][y][x] != 0)
                        Members.Add(new PopulationMember(x, y, level.Layers[1][y][x] / 16 - 1));
        }

        public int AliveCount
        {
            get { return Members.FindAll(m => m.State == PopulationMember.States.Alive).Count; }
        }

        /// <summary>
        /// Animates everyone; with isMoving, plays the move stage and answers true once all have
        /// moved.
        /// </summary>
        public bool Update(Data.Update update, StateMngr stateMngr, bool isMoving, Tutorial tutorial)
        {
            foreach (PopulationMember member in Members)
                member.UpdateAnims();

            if (!isMoving)
                return false;
            if (tutorial.ShouldSkip(Tutorial.Skips.Population))
                return true;

            if (moving == null)
            {
                moving = new List<MovingMember>();
                for (int i = 0; i < Members.Count; i++)
                    if (Members[i].State == PopulationMember.States.Alive)
                        moving.Add(new MovingMember(Members[i], i));
                moving.Sort((a, b) => (a.Member.Type != b.Member.Type) ? b.Member.Type - a.Member.Type :
                    (a.Member.Y != b.Member.Y) ? a.Member.Y - b.Member.Y : a.Member.X - b.Member.X);
                movingIdx = 0;
            }

            while (movingIdx < moving.Count && moving[movingIdx].Update(level, this, items, osd, toAvoid, audio))
                movingIdx++;

            if (movingIdx < moving.Count)
                return false;

            moving = null;
            return true;
        }

        public void Render(Gfx.Data gfx)
        {
            foreach (PopulationMember member in Members)
                member.Render(gfx, level.Tileset);
        }

        private PopulationMember Find(int x, int y, Predicate<PopulationMember> match)
        {
            return Members.Find(m => m.X == x && m.Y == y && match(m));
        }

        public bool IsMemberAt(int x, int y, PopulationMember.States state)
        {
            return Find(x, y, m => m.State == state) != null;
        }

        private static bool IsDead(PopulationMember member)
        {
            return member.State == PopulationMember.States.Drowned || member.State == PopulationMember.States.Crushed;
        }

        public bool IsDeadMemberAt(int x, int y)
        {
            return Find(x, y, IsDead) != null;
        }

        public void HideDeadMember(int x, int y)
        {
            Find(x, y, IsDead).State = PopulationMember.States.Removed;
        }

        public void SetAnimForMember(int x, int y, int frame)
        {
            Find(x, y, m => m.State == PopulationMember.States.Alive).AnimFrame = frame;
        }

        public void DrownMember(int x, int y)
        {
            Find(x, y, m => m.State == PopulationMember.States.Alive).State = PopulationMember.States.Drowned;
        }

        /// <summary>
        /// Someone under a falling meteor is crushed, and shown with frame 8.
        /// </summary>
        public void CrushMemberAt(int x, int y)
        {
            PopulationMember member = Find(x, y, m => m.State == PopulationMember.States.Alive);
            if (member != null)
            {
                member.State = PopulationMember.States.Crushed;
                member.AnimFrame = 8;
            }
        }

        /// <summary>
        /// The drowned sink out of sight with their land.
        /// </summary>
        public void RecordDestroyedLand(Point xy)
        {
            foreach (PopulationMember member in Members)
                if (member.X == xy.X * 16 && member.Y == xy.Y * 16 && member.State == PopulationMember.States.Drowned)
                    member.State = PopulationMember.States.Removed;
        }

        /// <summary>
        /// The rescued are shown aboard their raft or boat from now on.
        /// </summary>
        public void RecordRescuedMember(int idx)
        {
            Members[idx].State = PopulationMember.States.Removed;
        }

        public void RecordToAvoid(Point[] toAvoid)
        {
            this.toAvoid[0] = toAvoid[0];
        }

        public void SetRandomWinAnim(PopulationMember member)
        {
            member.AnimFrame = 4 + random.Next(4);
        }

        /// <summary>
        /// At the end, those still alive on land count as rescued.
        /// </summary>
        public void ScoreRemainingMembers()
        {
            foreach (PopulationMember member in Members)
            {
                if (member.State == PopulationMember.States.Alive && level.GetSceneryHeight(member.X / 16, member.Y / 16) > 0)
                {
                    member.State = PopulationMember.States.Rescued;
                    osd.ScoreRescue(member.Type);
                }
            }
        }
    }
}
