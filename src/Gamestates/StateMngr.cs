namespace RalneDor.Gamestates
{
    /// <summary>
    /// Hands the game states to each other: the front-end menus, the island being played and the
    /// pause over it.
    /// </summary>
    public class StateMngr
    {
        public FrontEnd FrontEnd;
        public PlayingGame PlayingGame;
        public IngamePause IngamePause;
        public bool IsQuitting;

        public StateMngr(FrontEnd frontEnd, PlayingGame playingGame, IngamePause ingamePause)
        {
            FrontEnd = frontEnd;
            PlayingGame = playingGame;
            IngamePause = ingamePause;
        }
    }
}
