/*
 * Ordered list of controls with name lookups and reordering. FindControl hands each member in list
 * order to Helpers.FindControl and returns the first match, so earlier members win. xFrippery's
 * mouse handlers scan a top-level list from index 0 and stop at the first hit, so MoveToFront and
 * MoveToBack change which overlapping control is tried first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace xFripperyXNA
{
    public class ControlCollection : List<IControl>
    {
        /// <summary>
        /// Set only by the Control constructor; left null otherwise.
        /// </summary>
        protected internal IControl mobjParent = null;

        public ControlCollection FindControlsWithNames()
        {
            ControlCollection controls = new ControlCollection();
            foreach (IControl ctrl in this)
            {
                // A null Name is not equal to string.Empty, so controls with a null Name are kept
                // too.
                if (ctrl.Name != string.Empty)
                {
                    controls.Add(ctrl);
                }
            }
            return controls;
        }

        public IControl FindControl(string Name, bool SearchChildren, bool ignoreCase)
        {
            IControl found;
            foreach (IControl item in this)
            {
                found = Helpers.FindControl(item, Name, SearchChildren, ignoreCase);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T FindControl<T>(string Name, bool SearchChildren, bool ignoreCase) where T : IControl
        {
            foreach (T item in this.OfType<T>())
            {
                T found = Helpers.FindControl<T>(item, Name, SearchChildren, ignoreCase);
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void MoveToFront(IControl Ctrl)
        {
            int i = this.IndexOf(Ctrl);
            if (i == -1) { return; }
            this.RemoveAt(i);
            // Example: [A, B, C] with A gives [B, C, A].
            this.Add(Ctrl);
        }

        public void MoveToBack(IControl Ctrl)
        {
            int i = this.IndexOf(Ctrl);
            if (i == -1) { return; }
            this.RemoveAt(i);
            // Example: [A, B, C] with C gives [C, A, B].
            this.Insert(0, Ctrl);
        }

        public void Add(ControlCollection items)
        {
            foreach (IControl item in items)
            {
                // There is no duplicate check, so a control already present is added again.
                this.Add(item);
            }
        }

        public ControlCollection(Control Parent) : base()
        {
            mobjParent = Parent;
        }

        public ControlCollection() : base()
        {
        }
    }
}
