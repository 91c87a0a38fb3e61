// Stand-in for CapsuleGames' screenshot helper: there is no renderer, so it only logs the request.
using UnityEngine;

namespace CapsuleGames
{
	public static class Screenshot
	{
		public static void Take ()
		{
			Debug.Log ("Screenshot requested (no renderer, nothing saved)");
		}
	}
}
