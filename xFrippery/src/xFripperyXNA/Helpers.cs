using System.Linq;
using Microsoft.Xna.Framework;

namespace xFripperyXNA
{
    public static class Helpers
    {
        /// <summary>
        /// Checks the control itself, then each child in turn. A direct child's name is tested
        /// before that child's subtree is searched. With SearchChildren false, only one level below
        /// Ctrl is examined.
        /// </summary>
        public static IControl FindControl(IControl Ctrl, string Name, bool SearchChildren, bool ignoreCase)
        {
            if (string.Compare(Ctrl.Name, Name, ignoreCase) == 0)
            {
                return Ctrl;
            }

            foreach (IControl ctrl2 in Ctrl.Children)
            {
                if (string.Compare(ctrl2.Name, Name, ignoreCase) == 0)
                {
                    return ctrl2;
                }
                if (SearchChildren)
                {
                    IControl ctrl = FindControl(ctrl2, Name, SearchChildren, ignoreCase);
                    if (ctrl != null)
                    {
                        return ctrl;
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

            T ctrl2;
            T ctrl;
            foreach (IControl ctrl3 in Ctrl.Children.OfType<T>())
            {
                ctrl2 = (T)ctrl3;
                if (string.Compare(ctrl2.Name, Name, ignoreCase) == 0)
                {
                    return ctrl2;
                }
                if (SearchChildren)
                {
                    ctrl = FindControl<T>(ctrl2, Name, SearchChildren, ignoreCase);
                    if (ctrl != null)
                    {
                        return ctrl;
                    }
                }
            }
            return default(T);
        }
    }
}
