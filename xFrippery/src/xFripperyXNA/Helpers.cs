/*
 * Depth-first search for a control by name. Each overload checks the given control, then each
 * child in order, comparing names with string.Compare under ignoreCase. With SearchChildren false,
 * only the control and its direct children are tried. With true, it descends into each child right
 * after checking it, so a match deep under the first child beats a direct later child.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace xFripperyXNA
{
    public static class Helpers
    {
        public static IControl FindControl(IControl Ctrl, string Name, bool SearchChildren, bool ignoreCase)
        {
            if (string.Compare(Ctrl.Name, Name, ignoreCase) == 0)
            {
                return Ctrl;
            }

            foreach (IControl child in Ctrl.Children)
            {
                if (string.Compare(child.Name, Name, ignoreCase) == 0)
                {
                    return child;
                }
                if (SearchChildren)
                {
                    // The recursive call checks this child's name again before its children.
                    IControl found = FindControl(child, Name, SearchChildren, ignoreCase);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Children of another type than T are skipped, with their subtrees.
        /// </summary>
        public static T FindControl<T>(T Ctrl, string Name, bool SearchChildren, bool ignoreCase) where T : IControl
        {
            if (string.Compare(Ctrl.Name, Name, ignoreCase) == 0)
            {
                return Ctrl;
            }

            T found;
            foreach (T child in Ctrl.Children.OfType<T>())
            {
                if (string.Compare(child.Name, Name, ignoreCase) == 0)
                {
                    return child;
                }
                if (SearchChildren)
                {
                    found = FindControl<T>(child, Name, SearchChildren, ignoreCase);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }
    }
}
