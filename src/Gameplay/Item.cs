using System.Collections.Generic;

namespace RalneDor.Gameplay
{
    /// <summary>
    /// A tree on land, or a raft or boat on the sea with the atlanteans aboard. A tree whose land
    /// goes under is marked to become a raft. ItemTypes are also the items layer's bytes.
    /// </summary>
    public class Item
    {
        public enum ItemTypes { None, Tree, Raft, Boat }

        public int X;
        public int Y;
        public ItemTypes Type;
        public bool IsChanging;
        public List<int> Aboard = new List<int>();

        public Item(int x, int y, ItemTypes type)
        {
            X = x;
            Y = y;
            Type = type;
        }

        /// <summary>
        /// A raft takes one atlantean, a boat four, a tree nobody.
        /// </summary>
        public int Capacity
        {
            get { return (Type == ItemTypes.Boat) ? 4 : (Type == ItemTypes.Raft) ? 1 : 0; }
        }
    }
}
