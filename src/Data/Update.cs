/*
 * Groups a Delta value with the input and audio managers.
 */
using Microsoft.Xna.Framework;

namespace RalneDor.Data
{
    public class Update
    {
        public float Delta;

        public InputMngr Input;
        public AudioMngr Audio;
    }
}
