/*
 * Searches a control tree by name, depth first: it checks the start control, then each child in
 * Children order, followed at once by that child's subtree when SearchChildren is true. With
 * SearchChildren false, only the start control and its direct children are checked.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace xFrippery
{
    public static class Helpers
    {
        public static IControl FindControl(IControl Ctrl, string Name, bool SearchChildren, bool ignoreCase)
        {
            // string.Compare with a bool argument compares using the current culture, and two null
            // names compare as equal.
            if (string.Compare(Ctrl.Name, Name, ignoreCase) == 0)
            {
                return Ctrl;
            }
            else
            {
                foreach (IControl c in Ctrl.Children)
                {
                    if (string.Compare(c.Name, Name, ignoreCase) == 0)
                        return c;
                    // The recursive call checks c's name again before its own children, so a match
                    // deep under the first child wins over a later sibling's exact match.
                    if(SearchChildren)
                    {
                        IControl cResult = FindControl(c, Name, SearchChildren, ignoreCase);
                        if (cResult != null)
                        {
                            return cResult;
                        }
                    }
                }
                return null;
            }
        }

        public static T FindControl<T>(T Ctrl, string Name, bool SearchChildren, bool ignoreCase)
            where T : IControl
        {
            if (string.Compare(Ctrl.Name, Name, ignoreCase) == 0)
            {
                return Ctrl;
            }
            else
            {
                foreach (T c in Ctrl.Children.OfType<T>())
                {
                    // A child of another type than T is skipped, with its subtree.
                    if (string.Compare(c.Name, Name, ignoreCase) == 0)
                        return c;
                    if (SearchChildren)
                    {
                        T cResult = FindControl<T>(c, Name, SearchChildren, ignoreCase);
                        if (cResult != null)
                        {
                            return cResult;
                        }
                    }
                }
                // default(T) is null for reference types, which signals no match just as null does
                // in the non-generic version.
                return default(T);
            }
        }
    }

}
