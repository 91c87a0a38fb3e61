/*
 * After a four-second wait, a coroutine instantiates 100 copies of a prefab from Resources. It
 * destroys them four seconds later and then has Unity unload assets that are no longer referenced.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace Braravex
{
	public class ResourceManagementTestMB : MonoBehaviour
	{
		private const string RESOURCE_PATH = "ResourceManagementTestObject";

		private List<GameObject> instances; 

		void Start ()
		{
			this.instances = new List<GameObject>();
			StartCoroutine( this.RunTestCo() );
		}

		private IEnumerator RunTestCo()
		{
			yield return new WaitForSeconds( 4 );

			Debug.Log( "Loading 1000 Sprites from Resources" );

			GameObject prefab = UnityEngine.Resources.Load<GameObject>( RESOURCE_PATH );

			for ( int i = 0 ; i < 100 ; ++i )
			{
				GameObject inst = Instantiate( prefab );
				this.instances.Add( inst );
			}

			yield return new WaitForSeconds( 4 );

			foreach( GameObject inst in this.instances )
			{
				Destroy( inst );
			}

			this.instances.Clear();

			// Destroy takes effect only after the current frame, so waiting here lets the
			// instances go before UnloadUnusedAssets runs.
			yield return new WaitForEndOfFrame();

			UnityEngine.Resources.UnloadUnusedAssets();

			Debug.Log( "Unloading Sprites" );
		}
	}
}
