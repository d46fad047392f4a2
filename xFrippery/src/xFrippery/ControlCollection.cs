using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace xFrippery
{
    /// <summary>
    /// is a list of controls used to find controls on the main screen.
    /// </summary>
    public class ControlCollection : List<IControl>
    {
        /// <summary>
        /// The parent is stored but is not read by anything here.
        /// </summary>
        public ControlCollection(Control Parent)
        {
            mobjParent = Parent;
        }
        public ControlCollection()
        {
        }

		//This is a small subroutine which returns a new collection of all Controls with Names. It is useful in debugging.
		public ControlCollection FindControlsWithNames()
		{
			ControlCollection objResult = new ControlCollection();
			foreach (IControl c in this)
			{
				if (c.Name != string.Empty)
				{
					objResult.Add(c);
				}
			}
			return objResult;
		}
		/// <summary>
		/// Tries each control in list order and returns the first match found in its subtree, or
		/// null.
		/// </summary>
		public IControl FindControl(string Name, bool SearchChildren, bool ignoreCase)
		{
			foreach (IControl c in this)
			{
				IControl cResult = Helpers.FindControl(c, Name, SearchChildren, ignoreCase);
				if (cResult != null)
				{
					return cResult;
				}
			}
			return null;
		}

		public T FindControl<T>(string Name, bool SearchChildren, bool ignoreCase)
			where T : IControl
		{
			// Controls of another type in the list are skipped, with their subtrees.
			foreach (T c in this.OfType<T>())
			{
				T cResult = Helpers.FindControl<T>(c, Name, SearchChildren, ignoreCase);
				if (cResult != null)
				{
					return cResult;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Later items are drawn on top, so moving a control to the end brings it to the front and
		/// moving it to index 0 sends it to the back. A control not in the list is ignored.
		/// </summary>
		public void MoveToFront(IControl Ctrl)
		{
			int i = IndexOf(Ctrl);
			if (i == -1)
			{
				return;
			}
			RemoveAt(i);
			Add(Ctrl);
		}

		public void MoveToBack(IControl Ctrl)
		{
			int i = IndexOf(Ctrl);
			if (i == -1) return;

			RemoveAt(i);
			Insert(0, Ctrl);
		}

		protected internal IControl mobjParent;


		public void Add(ControlCollection items)
		{
			foreach (IControl c in items)
			{
				this.Add(c);
			}
		}
    }
}
