// Stands in for XNA 3.1: Microsoft.Xna.Framework.Graphics.SamplerStateCollection.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// The device's samplers, indexed from 0.
    /// </summary>
    public sealed class SamplerStateCollection
    {
        private readonly SamplerState[] states = new SamplerState[16];

        internal SamplerStateCollection()
        {
            for (int i = 0; i < states.Length; i++)
            {
                states[i] = new SamplerState();
            }
        }

        public SamplerState this[int index]
        {
            get { return states[index]; }
        }
    }
}
