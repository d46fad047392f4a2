/*
 * Attribute carrying a read-only Visible flag that its only constructor sets.
 */
using System;

namespace xGameConsoleXNA
{
	public class VisibleToUsers : Attribute
	{
		private bool mblnVisible = true;
		public bool Visible {
			get { return mblnVisible; }
		}

		public VisibleToUsers(bool Visible)
		{
			mblnVisible = Visible;
		}
	}
}
