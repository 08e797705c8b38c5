using Microsoft.Xna.Framework;

namespace RalneDor.Data
{
    /// <summary>
    /// Reads the input devices once an update: the main game pad and the mouse, which can also be
    /// driven from that pad.
    /// </summary>
    public class InputMngr
    {
        public UserInput Main;
        public UserMouse Mouse;

        public InputMngr(Game game)
        {
            Main = new UserInput(PlayerIndex.One);
            Mouse = new UserMouse();
        }

        public void Update()
        {
            Main.Update();
            Mouse.Update(Main);
        }
    }
}
