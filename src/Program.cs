/*
 * Entry point: builds the game from the command-line arguments, runs its loop, and disposes it
 * when Run returns.
 */
namespace RalneDor
{
    /// <summary>
    /// Starts the game.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (RalneDorGame game = new RalneDorGame(args))
            {
                game.Run();
            }
        }
    }
}
