/*
 * Carries one string through an event. Text starts as an empty string rather than null, and the
 * second constructor sets it through the property.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace xGameConsoleXNA
{
	public class TextEventArgs : EventArgs
	{
		public string Text
		{
			set { this.mstrText = value; }
			get { return this.mstrText; }
		}

		protected string mstrText = string.Empty;

		public TextEventArgs() { }
		public TextEventArgs(string Text) { this.Text = Text; }
	}
}
