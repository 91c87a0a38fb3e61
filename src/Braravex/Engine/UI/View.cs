/*
 * Base component for the screens that ViewController manages. Init caches the panel RectTransform,
 * an optional Animator and the hashed Open parameter; the controller reads the camera and canvas
 * resource paths right after Init, so subclasses set them there. The controller then passes the
 * camera through OnCameraInitialized and calls PostInit once the canvas and camera are ready. Show
 * activates the panel, cancels any pending close, sets Open to true and raises OnShow. Hide sets
 * Open to false and deactivates the panel once the Closed state is reached, or at once without an
 * Animator, then raises OnHide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Braravex.SN.UI;

namespace Braravex.Engine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class View : MonoBehaviour
	{
		public delegate void ViewStateChangeHandler( View view, object[] data );
	
		public event ViewStateChangeHandler OnShow;
		public event ViewStateChangeHandler OnHide;

		protected const float HALF = .5f;
		protected const string K_OPEN_TRANSITION = "Open";
		protected const string K_CLOSED_TRANSITION = "Closed";

		private RectTransform panel;
		protected Animator animator;
		protected int openParameterId;

		private string cameraResourcePath;

		private string canvasResourcePath;

		public RectTransform RectTransform
		{
			get {
				return panel;
			}
		}

		private Coroutine currentAnimationCoroutine;
		protected ViewController viewController;

		protected Camera Camera
		{
			get {
				return camera;
			}
		}

		private Camera camera;

		public virtual void Init(params object[] args) 
		{
			panel = gameObject.GetComponent<RectTransform>();
			animator = GetComponent<Animator>();
			openParameterId = Animator.StringToHash( K_OPEN_TRANSITION );
		}

		/// <summary>
		/// Raises the post init event. This is called after the camera and canvas for the View 
		/// instance have been set up. If you need to access these, place the code in this method.
		/// </summary>
		/// <param name="viewControllerparams">Viewcontroller that initializes this view.</param>
		/// <param name="args">Optional arguments.</param>
		public virtual void PostInit(ViewController viewControllerparams, object[] args ) { }

		public void LinkViewController(ViewController viewController)
		{
			this.viewController = viewController;
		}

		/// <summary>
		/// Shows this view. Needs to be called by child.
		/// </summary>
		/// <param name="args">Custom arguments you might have.</param>
		public virtual void Show(params object[] args)
		{
			panel.gameObject.SetActive(true);

			// Stops a delayed disable left by an earlier Hide so that it cannot deactivate the
			// panel that was just shown.
			if (currentAnimationCoroutine != null) 
			{
				StopCoroutine(currentAnimationCoroutine);
				currentAnimationCoroutine = null;
			}

			if (animator != null)
			{
				animator.SetBool( openParameterId, true );
			}

			if (OnShow != null)
			{
				OnShow(this, args);
			}
		}

		/// <summary>
		/// Hides this view. Needs to be called by child.
		/// </summary>
		/// <param name="args">Custom arguments you might have.</param>
		public virtual void Hide(params object[] args)
		{
			if (animator != null) 
			{
				animator.SetBool(openParameterId, false);
				// The panel stays active while the close animation plays; the coroutine
				// deactivates it afterwards.
				currentAnimationCoroutine = StartCoroutine( DisablePanelDelayed(animator) );
			} 
			else 
			{
				panel.gameObject.SetActive(false);
			}

			if (OnHide != null)
			{
				OnHide(this, args);
			}
		}

		public virtual void UpdateView()
		{
            
		}

		public virtual void OnCameraInitialized ( Camera camera )
		{
			this.camera = camera;
		}

		public bool IsActive ()
		{
			// Also false when a parent is inactive, for example a canvas that has been switched
			// off.
			return this.panel.gameObject.activeInHierarchy;
		}

		public string GetCameraResourcePath ()
		{
			return this.cameraResourcePath;
		}

		protected void SetCameraResourcePath ( string cameraResourcePath )
		{
			this.cameraResourcePath = cameraResourcePath;
		}

		public string GetCanvasResourcePath ()
		{
			return this.canvasResourcePath;
		}
		
		protected void SetCanvasResourcePath ( string canvasResourcePath )
		{
			this.canvasResourcePath = canvasResourcePath;
		}
		
		private IEnumerator DisablePanelDelayed( Animator anim )
		{
			bool closedStateReached = false;
			bool wantToClose = true;
			// Polls once per frame. The state is only checked outside transitions, and the loop
			// gives up if Open was set back to true in the meantime.
			while( !closedStateReached && wantToClose )
			{
				if (!anim.IsInTransition(0))
				{
					closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(K_CLOSED_TRANSITION);
				}
				wantToClose = !anim.GetBool(openParameterId);
				
				yield return new WaitForEndOfFrame();
			}
			
			if (wantToClose)
			{
				Debug.Log("AnimEnded");
				// This is the view's own GameObject, since Init took the Animator from it.
				anim.gameObject.SetActive(false);
			}
		}
	}
}
