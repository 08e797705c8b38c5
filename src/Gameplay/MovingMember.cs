/*
 * Drives one population member through a single move: it picks a neighbouring tile, slides onto it
 * over four updates and, if it lands on an item, waits in a rescued state before scoring.
 * Positions are pixels, with 16 pixels per tile on a 16×16 tile grid. Update runs once per frame
 * and returns true only in the Moved state. The move choice first looks for an adjacent tile that
 * can be rescued from. Otherwise it takes the highest unblocked tile from the first priority group
 * that PreferredMove offers.
 */
using System;
using Microsoft.Xna.Framework;
using RalneDor.Data;
using RalneDor.Gameplay;

namespace RalneDor.Gameplay
{
    public class MovingMember
    {
        /// <summary>
        /// Construction starts in ReadyToMove, which leads to Moving, then either Rescued and
        /// Moved, or straight to Moved. No code here enters Unmoving.
        /// </summary>
        public enum States
        {
            Unmoving,
            ReadyToMove,
            Moving,
            Rescued,
            Moved
        }

        public PopulationMember Member;
        public int Idx;
        public States State;
        /// <summary>
        /// Counts Update calls since the last state change; it is zeroed on each transition so
        /// Moving and Rescued can time their steps from it.
        /// </summary>
        private int stateTimer;
        /// <summary>
        /// Step in tiles: up, down, left, right, or (0,0) to stand still. It is chosen once in
        /// ReadyToMove and applied on every Moving frame.
        /// </summary>
        private Point bestMove;
        /// <summary>
        /// Tile offsets for up, down, left and right; this order decides which rescue target wins
        /// when several neighbours qualify.
        /// </summary>
        private Point[] searchMoves = new Point[]
        {
            new Point(0, -1),
            new Point(0,  1),
            new Point(-1, 0),
            new Point( 1, 0),
        };

        public MovingMember(PopulationMember member, int idx)
        {
            Member = member;
            Idx = idx;
            State = States.ReadyToMove;
            stateTimer = 0;
        }


        public bool Update(Level level, Population population, Items items, Osd osd,  
            Point[] toAvoid, AudioMngr audio)
        {
            // Incremented before the switch, so the first Moving call after the reset in
            // ReadyToMove sees 1.
            stateTimer++;

            switch (State)
            {
                case States.ReadyToMove:
                    CalcBestMove2(level, population, items, osd, toAvoid);
                    State = States.Moving;
                    stateTimer = 0;
                    break;

                case States.Moving:
                    // The move sound plays only on the first Moving frame and only for a real
                    // step; a (0,0) move is silent but still takes the full four frames.
                    if (stateTimer == 1)
                    {
                        if (bestMove.X != 0 || bestMove.Y != 0)
                        {
                            audio.PlaySfx("game_char_move");
                        }
                    }

                    // Pixels moved per frame. 16 / 4 gives 4 frames to cross exactly one 16-pixel
                    // tile, so X and Y end tile-aligned; a value that doesn't divide 16 would
                    // leave members between tiles.
                    int dxy = 4;
                    Member.IsHighlighted = true;
                    Member.X += bestMove.X * dxy;
                    Member.Y += bestMove.Y * dxy;

                    if (stateTimer >= 16 / dxy)
                    {
                        stateTimer = 0;

                        // Checked once the tile is reached: an item under the member turns the
                        // move into a rescue, with the rescue sound and a random win animation.
                        if (items.GetItemAt(Member.X, Member.Y) != Item.ItemTypes.None)
                        {
                            audio.PlaySfx("game_char_rescue");
                            Member.State = PopulationMember.States.Rescued;
                            population.SetRandomWinAnim(Member);
                            State = States.Rescued;
                        }
                        else
                        {
                            State = States.Moved;
                            Member.IsHighlighted = false;
                        }
                    }
                    break;

                case States.Rescued:
                    // UpdateRescued returns false, so completion is only reported on a later call,
                    // after the state has become Moved.
                    return UpdateRescued(level, population, items, osd, audio);

                case States.Moved:
                    // Moved is final for this object: every further call returns true and changes
                    // nothing but the timer.
                    return true;
            }

            return false;
        }


        private bool UpdateRescued(Level level, Population population, Items items, Osd osd, AudioMngr audio)
        {
            // stateTimer was zeroed on entering Rescued, so scoring happens on the 31st update
            // after landing.
            if (stateTimer > 30)
            {
                // The score, item record and population record happen once each, because the state
                // leaves Rescued in the same call.
                osd.ScoreRescue(Member.Type);
                items.RecordRescue(Member.X, Member.Y, Member.Type);
                population.RecordRescuedMember(Idx);
                audio.PlaySfx("game_char_score_4");
                Member.IsHighlighted = false;
                State = States.Moved;
            }

            return false;
        }



        private void CalcBestMove2(Level level, Population population, Items items, Osd osd, Point[] toAvoid)
        {
            // Standing still is the default and stays if no neighbour is usable.
            bestMove = new Point(0,0);

            // A neighbour that can be rescued from beats every other option and ends the search.
            if (DoRaftBoatMove(level, population, items))
            {
                return;
            }

            // Tile offset from the first avoid point to the member; only toAvoid[0] is read, so
            // the array must hold at least one point. PreferredMove.Get turns the offset into four
            // candidate steps with priorities.
            int dx = Member.X/16 - toAvoid[0].X;
            int dy = Member.Y/16 - toAvoid[0].Y;
            PreferredMove[] preferredMoves = PreferredMove.Get(dx, dy);

            bool any = false;
            int bestHeight = 0;
            // Priority groups 0, 1 and 2 are tried in order. Within a group, the unblocked step
            // onto the highest scenery wins, and the earlier entry keeps a tie because the
            // comparison is strict. Example: heights 2 and 3 in group 0 pick the 3. A step with
            // priority 3 or more is never taken.
            for (int priority = 0; priority < 3; priority++)
            {
                for (int i = 0; i < 4; i++)
                {
                    PreferredMove preferredMove = preferredMoves[i];
                    if (preferredMove.Priority != priority)
                    {
                        continue;
                    }

                    if (!IsBlocked(level, population, items, preferredMove.Xy))
                    {
                        int x = Member.X/16 + preferredMove.Xy.X;
                        int y = Member.Y/16 + preferredMove.Xy.Y;
                        int height = level.GetSceneryHeight(x, y);
                        if (!any || height > bestHeight)
                        {
                            bestHeight = height;
                            any = true;
                            bestMove = preferredMove.Xy;
                        }
                    }
                }

                // Stops at the first group with any usable step, so a higher-priority step onto
                // low ground beats a later group's higher ground.
                if (any)
                {
                    break;
                }
            }
        }


        /// <summary>
        /// Tests the four neighbours in searchMoves order, in pixel coordinates; the first one that
        /// items.CanRescue accepts becomes bestMove.
        /// </summary>
        private bool DoRaftBoatMove(Level level, Population population, Items items)
        {
            for (int i = 0; i < 4; i++)
            {
                Point v = searchMoves[i];
                if (items.CanRescue(Member.X + v.X*16, Member.Y + v.Y*16))
                {
                    bestMove = v;
                    return true;
                }
            }
            return false;
        }

            
        /// <summary>
        /// A step by dxy tiles is refused when it leaves the grid, lands on height 0, an item or a
        /// living member, or changes height by more than one. Example: from height 2, heights 1 to
        /// 3 pass, while 0 and 4 are refused.
        /// </summary>
        private bool IsBlocked(Level level, Population population, Items items, Point dxy)
        {
            int tx = Member.X/16 + dxy.X;
            int ty = Member.Y/16 + dxy.Y;
            int txx = tx*16;
            int tyy = ty*16;
            // Bounds go first so GetSceneryHeight is asked only about tiles on the grid.
            if ((tx < 0) || (tx >= 16) || (ty < 0) || (ty >= 16))
            {
                return true;
            }

            int height = level.GetSceneryHeight(tx, ty);
            if (height == 0)
            {
                return true;
            }
            if (items.GetItemAt(txx, tyy) != Item.ItemTypes.None)
            {
                return true;
            }

            if (population.IsMemberAt(txx, tyy, PopulationMember.States.Alive))
            {
                return true;
            }

            int height2 = level.GetSceneryHeight(Member.X/16, Member.Y/16);
            if ((height < height2 - 1) || (height > height2 + 1))
            {
                return true;
            }

            return false;
        }
        
        
        
        
        /// <summary>
        /// Rates the four directions with RateDirection, then picks one by rescue chance, distance
        /// from toAvoid[0] and height change; the array slots follow the order up, down, left,
        /// right.
        /// </summary>
        private void CalcBestMove(Level level, Population population, Items items, Osd osd, Point[] toAvoid)
        {
            bestMove = new Point(0, 0);
       
            bool[] isBlockedArr = new bool[4];
            float[] distancesArr = new float[4];
            int[] desirabilityArr = new int[4];
            RateDirection(level, population, items,  0, -1, ref isBlockedArr[0], ref distancesArr[0], ref desirabilityArr[0], toAvoid[0]);
            RateDirection(level, population, items,  0,  1, ref isBlockedArr[1], ref distancesArr[1], ref desirabilityArr[1], toAvoid[0]);
            RateDirection(level, population, items, -1,  0, ref isBlockedArr[2], ref distancesArr[2], ref desirabilityArr[2], toAvoid[0]);
            RateDirection(level, population, items,  1,  0, ref isBlockedArr[3], ref distancesArr[3], ref desirabilityArr[3], toAvoid[0]);
       
            int[] xArr = new int[] {          0,                 0, -1, 1 };
            int[] yArr = new int[] {         -1,                 1,  0, 0 };

            // Largest distance among unblocked directions, the reference for the window below; it
            // stays 0 if every direction is blocked.
            float furthestDistance = 0;
            bool furthestDistanceValid = false;
            for (int i = 0; i < 4; i++ )
            {
                if (!isBlockedArr[i])
                {
                    if (!furthestDistanceValid || distancesArr[i] > furthestDistance)
                    {
                        furthestDistance = distancesArr[i];
                        furthestDistanceValid = true;
                    }
                }
            }

            // The first unblocked direction is always taken. After that, between two rescues
            // (desirability 100) the farther wins, and a rescue replaces a non-rescue. Otherwise a
            // direction more than 0.55 tiles farther wins, even over a rescue. Failing that, one
            // within 0.55 of the furthest wins on higher desirability, or on distance at equal
            // desirability. Example: 3.0 with desirability 1, then 3.4 with 3: 3.4 is not beyond
            // 3.55 but is within 0.55 of the furthest, and 3 > 1, so it wins.
            float margin = 0.55f;
            bool bestValid = false;
            int bestMoveIdx = 0;
            for (int i = 0; i < 4; i++)
            {
                if (!isBlockedArr[i])
                {
                    bool choose = !bestValid && !isBlockedArr[i];
                    if (!isBlockedArr[i])
                    {
                        if (desirabilityArr[i] == 100 && desirabilityArr[bestMoveIdx] == 100)
                        {
                            if (distancesArr[i] > distancesArr[bestMoveIdx])
                            {
                                choose = true;
                            }
                        }
                        else if (desirabilityArr[i] == 100)
                        {
                            choose = true;
                        }
                        else if (distancesArr[i] > distancesArr[bestMoveIdx] + margin)
                        {
                            choose = true;
                        }
                        else if (distancesArr[i] >= furthestDistance - margin)
                        {
                            if (desirabilityArr[i] > desirabilityArr[bestMoveIdx])
                            {
                                choose = true;
                            }
                            else if (desirabilityArr[i] == desirabilityArr[bestMoveIdx] && 
                                distancesArr[i] > distancesArr[bestMoveIdx])
                            {
                                choose = true;
                            }
                        }
                    }

                    if (choose)
                    {
                        bestMoveIdx = i;
                        bestMove = new Point(xArr[i], yArr[i]);
                        bestValid = true;
                    }
                }
            }
        }


        /// <summary>
        /// distance is the straight-line tile distance from the target tile to avoid. desirability
        /// is 100 for a rescue target; otherwise it is the height change plus 2, so 1 down, 2 level
        /// and 3 up. Example: member at (5,5), avoid at (2,5), dx 1 gives target (6,5) at distance
        /// 4; going from height 2 to 3 gives desirability 3.
        /// </summary>
        private void RateDirection(
            Level level, Population population, Items items, 
            int dx, int dy,
            ref bool isBlocked, ref float distance, ref int desirability,
            Point avoid)
        {
            int tx = Member.X/16 + dx;
            int ty = Member.Y/16 + dy;
            int txx =  Member.X + dx*16;
            int tyy =  Member.Y + dy*16;


            // Bounds and living members block any direction, rescue targets included; the height
            // and item checks below apply only when no rescue is possible.
            isBlocked = (tx < 0) || (tx >= 16) || (ty < 0) || (ty >= 16);
            isBlocked = isBlocked || population.IsMemberAt(txx, tyy, PopulationMember.States.Alive);

            distance = Math.Abs(tx - avoid.X);
            distance *= distance;
            distance += Math.Abs(ty - avoid.Y)*Math.Abs(ty - avoid.Y);
            distance = (float) Math.Sqrt(distance);

            desirability = 0;
            bool canRescue = items.CanRescue(txx, tyy);
            if (!canRescue)
            {
                int height = level.GetSceneryHeight(Member.X/16, Member.Y/16);
                int height2 = level.GetSceneryHeight(tx, ty);
                isBlocked = isBlocked || (height2 == 0);
                isBlocked = isBlocked || (items.GetItemAt(txx, tyy) != Item.ItemTypes.None);

                if ((height2 >= height - 1) && (height2 <= height + 1))
                {
                    desirability = height2 - height + 2;
                }
                else
                {
                    // A climb or drop of more than one level blocks the direction and leaves
                    // desirability 0.
                    isBlocked = true;
                }
            }
            else
            {
                desirability = 100;
            }
        }
    }
}
