// Stand-in for the XNA Framework 1.0 namespaces that the project names in `using` lines but
// does not call: each holds one internal placeholder type so that those lines compile.
namespace Microsoft.Xna.Framework.Audio { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.Media { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.Storage { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.GamerServices { internal static class Placeholder { } }
namespace Microsoft.Xna.Framework.Design { internal static class Placeholder { } }
