// Stand-in for the XNA Framework 1.0 content pipeline: an asset is the file asset + ".xnb"
// under the given root directory, resolved against the program's own folder. The file must exist; the
// stand-in then creates the asked-for type (the font stand-in), since nothing is decoded.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        private string rootDirectory = string.Empty;

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, string.Empty) { }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
            this.rootDirectory = rootDirectory ?? string.Empty;
        }

        public virtual T Load<T>(string assetName)
        {
            if (string.IsNullOrEmpty(assetName)) throw new ArgumentNullException("assetName");
            string file = Path.Combine(AppContext.BaseDirectory, rootDirectory, assetName + ".xnb");
            if (!File.Exists(file))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        public virtual void Unload() { }
    }
}
