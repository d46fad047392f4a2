using BasicEditor;

namespace BasicEditor
{
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // Disposing the editor runs once Run returns, even if it throws.
            using (var editor = new Editor())
                editor.Run();
        }
    }
}
