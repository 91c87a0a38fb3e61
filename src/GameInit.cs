/*
 * Creates the GameController in Awake and advances it once per frame.
 */
using UnityEngine;

using Braravex.Engine.Core;

public class GameInit : MonoBehaviour {

	GameController gameController;

	void Awake()
	{
		gameController = new GameController();
	}

	void Update () 
	{
		gameController.Update();
	}
}
