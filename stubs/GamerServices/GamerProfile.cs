// Stands in for XNA 3.1: Microsoft.Xna.Framework.GamerServices.GamerProfile.

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A gamer's public profile.
    /// </summary>
    public sealed class GamerProfile
    {
        internal GamerProfile()
        {
            Motto = "";
        }

        public string Motto { get; private set; }
    }
}
