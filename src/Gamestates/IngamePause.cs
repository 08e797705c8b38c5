namespace RalneDor.Gamestates
{
    /// <summary>
    /// Whether the island is paused under the pause menu.
    /// </summary>
    public class IngamePause
    {
        public bool IsActive;

        public void Init()
        {
            IsActive = false;
        }

        public void Show()
        {
            IsActive = true;
        }
    }
}
