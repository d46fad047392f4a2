using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Specialized;

namespace xGameConsoleXNA
{
	/// <summary>
	/// Used by the Console class to perform helper actions you may find
	/// these useful for your own code.
	/// </summary>
	public sealed class Helpers
	{
		/// <summary>
		/// Returns the first attribute of type T declared directly on the member, since inherited
		/// attributes are not searched. Returns null when there is none.
		/// </summary>
		public static T GetAttribute<T>(MemberInfo m) where T : Attribute
		{
			object[] attrs = m.GetCustomAttributes(false);

			foreach(object obj in attrs)
			{
				if(obj is T)
					return (T)obj;
			}

			return null;
		}

        /// <summary>
        /// Returns 0 for an empty array.
        /// </summary>
        public static int FindLongestString(string[] items)
        {
            int longest = 0;

            foreach (string s in items)
            {
                if (longest < s.Length)
                    longest = s.Length;
            }

            return longest;
        }

        /// <summary>
		/// Returns the intersection between two rectangles
		/// </summary>
		/// <param name="r1">Rectangle one.</param>
		/// <param name="r2">Rectangle two</param>
		/// <returns>The intersecting area or Empty if there is none.</returns>
		public static Rectangle RectangleIntersect(Rectangle r1, Rectangle r2)
		{
			// Rectangles whose edges only touch pass this test, so the result is a zero-width or
			// zero-height rectangle rather than Empty. For example, (0,0,10,10) and (10,0,5,5)
			// give a rectangle at x 10 with width 0.
			if(!(r1.Left <= r2.Right && r1.Right >= r2.Left && r1.Top <= r2.Bottom && r1.Bottom >= r2.Top))
				return Rectangle.Empty;

			int left, top, right, bottom;

			left = Math.Max(r1.Left, r2.Left);
			top = Math.Max(r1.Top, r2.Top);
			right = Math.Min(r1.Right, r2.Right);
			bottom = Math.Min(r1.Bottom, r2.Bottom);

			// Width and height are the overlap size: Min(right) - Max(left) and Min(bottom) -
			// Max(top).
			return new Rectangle(left, top, right - left, bottom - top);
		}

        /// <summary>
		/// Creates a rectangle out of a viewport.
		/// </summary>
		/// <param name="vp">A viewport, generally received by GraphicsDevicce.Viewport</param>
		/// <returns>A Rectangle object</returns>
		public static Rectangle ViewportRectangle(Viewport vp)
		{
			return new Rectangle(vp.X, vp.Y, vp.Width, vp.Height);
		}

        /// <summary>
		/// Not an XNA method. Gives you a string of blanks (spaces)
		/// </summary>
		/// <param name="count">The size of the blank string.</param>
		/// <returns>A string filled with blanks.</returns>
		public static string Space(int count)
		{
			return new String(' ', count);
		}

		/// <summary>
		/// Not an XNA method. Gives you a string of the same character
		/// </summary>
		/// <param name="c">The character to repeat.</param>
		/// <param name="count">The number of times to repeat the character.</param>
		/// <returns>A string of the character.</returns>
		public static string String(char c, int count)
		{
			return new String(c, count);
		}

        /// <summary>
		/// Checks if a number is numeric. The check is not perfect.
		/// </summary>
		public static bool IsNumeric(string value)
		{
			// Only the first one or two characters are checked after trimming. A string such as
			// "12abc" passes, so a later Convert.ToSingle can still throw.
			value = value.Trim();

			if (value == string.Empty)
				return false;

			// A leading minus sign is dash punctuation, not a symbol, so it is allowed by name.
			if (!Char.IsSymbol(value[0]) && value[0] != '-' && !Char.IsNumber(value[0]))
				return false;
			else if ((Char.IsSymbol(value[0]) || value[0] == '-') && value.Length > 1 && !Char.IsNumber(value[1]))
				return false;

			return true;
		}

        /// <summary>
		/// Joins a number of strings into one string.
		/// </summary>
		/// <param name="Values">The array of values to join into one string.</param>
		/// <param name="StartIndex">The index to start from.</param>
		/// <param name="Separator">The character to sperate the values with.</param>
		/// <returns>A string with the joined values.</returns>
		public static string StringArrayToString(StringCollection Values, int StartIndex, char Separator)
		{
			// Passing the full Count joins everything from StartIndex to the end, because the loop
			// stops at the last item.
			return StringArrayToString(Values, StartIndex, Values.Count, Separator);
		}

		/// <summary>
		/// Joins a number of strings into one string.
		/// </summary>
		/// <param name="Values">The array of values to join into one string.</param>
		/// <param name="StartIndex">The index to start from.</param>
		/// <param name="Count">The number of items to join.</param>
		/// <param name="Separator">The character to sperate the values with.</param>
		/// <returns>A string with the joined values.</returns>
		public static string StringArrayToString(StringCollection Values, int StartIndex, int Count, char Separator)
		{
			if (Values == null)
				return string.Empty;

			if (Values.Count == 0)
				return string.Empty;

			string Value = string.Empty;

			// A range running past the end is cut off rather than throwing. For example,
			// StartIndex 1 and Count 2 on a, b, c, d with ',' give "b,c".
			for (int i = StartIndex; i <= (StartIndex + Count) - 1; i++)
			{
				if (i > Values.Count - 1)
					break;

				Value = Value + Separator + Values[i];
			}

			// A separator is placed before every item, so the first one is trimmed here. This also
			// strips separators that begin the first value and those left by leading empty items.
			return Value.TrimStart(Separator);
		}

		public static string StringCollectionToString(StringCollection SC, string Separator)
		{
			string[] Items = null;

			// The copy has the same length and order as the collection, and string.Join puts
			// Separator only between items.
			Items = new string[SC.Count];
			SC.CopyTo(Items, 0);

			return string.Join(Separator, Items);
		}

		public static string[] StringCollectionToArray(StringCollection SC)
		{
			string[] Items = null;

			Items = new string[SC.Count];
			SC.CopyTo(Items, 0);

			return Items;
		}

		/// <summary>
		/// Joins a number of strings into one string.
		/// </summary>
		/// <param name="Values">The array of values to join into one string.</param>
		/// <param name="StartIndex">The index to start from.</param>
		/// <param name="Count">The number of items to join.</param>
		/// <param name="Separator">The character to sperate the values with.</param>
		/// <returns>A string with the joined values.</returns>
		public static string StringArrayToString(string[] Values, int StartIndex, int Count, char Separator)
		{
			if (Values == null)
				return string.Empty;

			if (Values.Length == 0)
				return string.Empty;

			string Value = string.Empty;

			// Same clamping as the StringCollection overload, so Count may exceed the items left.
			for (int i = StartIndex; i <= (StartIndex + Count) - 1; i++)
			{
				if (i > Values.Length - 1)
					break;

				Value = Value + Separator + Values[i];
			}

			return Value.TrimStart(Separator);
		}

		/// <summary>
		/// Joins a number of strings into one string.
		/// </summary>
		/// <param name="Values">The array of values to join into one string.</param>
		/// <param name="StartIndex">The index to start from.</param>
		/// <param name="Separator">The character to sperate the values with.</param>
		/// <returns>A string with the joined values.</returns>
		public static string StringArrayToString(string[] Values, int StartIndex, char Separator)
		{
			// Uses the whole array length as Count, joining from StartIndex to the end.
			return StringArrayToString(Values, StartIndex, Values.Length, Separator);
		}
	}
}
