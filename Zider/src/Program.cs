namespace Zider
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Stored settings are reloaded before the game is built, so the game reads their
            // current values. The using block disposes the game once Run returns.
            Properties.Settings.Default.Reload();
            using (ZiderGame game = new ZiderGame())
            {
                game.Run();
            }
        }
    }
}
