/*
 * Entry point that creates the game, runs its loop, then disposes it.
 */
namespace SmallXNADrawingGame
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
