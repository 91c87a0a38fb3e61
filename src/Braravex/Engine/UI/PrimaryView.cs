/*
 * Back navigation for full-screen views: OnBackPressed returns to previousView through the game's
 * view controller, closing animated, or ends the application when no previous view is set.
 */
using UnityEngine;
using Braravex.Engine.Core;

namespace Braravex.Engine.UI
{
	/// <summary>
	/// A View which is fullscreen and can be validly closed with 'Exit'.
	/// PrimaryViews are ALWAYS chained to another PrimaryView which was 
	/// displayed before the PrimaryView is shown. That way, a Back-operation 
	/// always works and also defines which otherwise unlinked PrimaryView 
	/// is shown as 'previous'.
	/// </summary>
	public abstract class PrimaryView : View
	{
		/// <summary>
		/// ViewController needs exactly one primary view with this flag; that view is shown first
		/// and all the others are hidden.
		/// </summary>
		public bool visibleAtStart;

		public PrimaryView previousView;

		public virtual void StartLoading () { }
		public virtual void StopLoading () { }

		public void OnBackPressed ()
		{
			if ( this.previousView != null ) 
			{
				GameController.Self.ViewController.SetCurrentView( previousView, true );
			} 
			else 
			{
				GameController.Self.EndApplication();
			}
		}
	}
}
