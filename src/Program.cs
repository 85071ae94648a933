namespace KingsCupGame
{
#if WINDOWS || XBOX
    internal static class Program
    {
        static void Main(string[] args)
        {
            using (KingsCupGame game = new KingsCupGame())
            {
                game.Components.Add(new VirtualGamePad(game));
                game.Run();
            }
        }
    }
#endif
}
