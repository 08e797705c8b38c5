// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.GamerPrivileges.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// What a gamer's profile is allowed to do.
    /// </summary>
    public sealed class GamerPrivileges
    {
        internal GamerPrivileges()
        {
        }

        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }
}
