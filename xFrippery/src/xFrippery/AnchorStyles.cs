using System;

namespace xFrippery
{
	/// <summary>
	/// Defines Anchoring to a control side causing all side motions to fix.
	/// </summary>
	[FlagsAttribute]
	public enum AnchorStyles
	{
		/// <summary>
		/// No Anchors
		/// </summary>
		[Obsolete]
		None = 0,
		/// <summary>
		/// The control will be anchored to the top edge of the container.
		/// If the top edge changes this control will also change and stay a certain distance from that edge.
		/// </summary>
		Top = 1,
		/// <summary>
		/// The control will be anchored to the bottom edge of the container.
		/// If the bottom edge changes this control will also change and stay a certain distance from that edge.
		/// </summary>
		Bottom = 2,
		/// <summary>
		/// The control will be anchored to the left edge of the container.
		/// If the left edge changes this control will also change and stay a certain distance from that edge.
		/// </summary>
		Left = 4,
		/// <summary>
		/// The control will be anchored to the right edge of the container.
		/// If the right edge changes this control will also change and stay a certain distance from that edge.
		/// </summary>
		Right = 8,
		/// <summary>
		/// The control will be anchored to the top and right edges of the container.
		/// If either edge changes this control will also change and stay a certain distance from that edge.
		/// </summary>
		All = Right | Top
	}
}
