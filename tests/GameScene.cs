using System;
using System.IO;
using CompleteProject;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// A game in the example's main scene, played through the handlers and gestures a player uses. The
// loop's output is kept, so that a test can check that nothing the game ran threw.
public abstract class GameScene : EngineScene, IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected GameScene()
	{
		Console.SetOut(log);
	}

	public new void Dispose()
	{
		Console.SetOut(console);
		base.Dispose();
	}

	// Nothing the game ran threw (the loop logs what a message method or coroutine throws).
	protected void NoErrorLogged()
	{
		Assert.DoesNotContain("Error:", log.ToString());
	}

	protected static PlayerClass Current()
	{
		return MainScene.CurrentPlayer();
	}

	// The panorama scene's leave button.
	protected static void LeavePanorama()
	{
		CameraNewControlsScript ccs = CameraNewControlsScript.ccs;
		ccs.HidePanorama(ccs.scenePanoramas.transform.Find("Canvas/Panel/Boutons/Quitter").gameObject);
	}

	// Each human picks the traveller dealt on the left, then the lineup's button starts day 1.
	// sceneContent sets what the scene holds before its first frame.
	protected static void StartGame(int travellers, int aiTravellers, bool reversedRoute = false, Action sceneContent = null)
	{
		MainScene.SetLocalGamePrefs(travellers, aiTravellers, reversedRoute);
		MainScene.Build();
		sceneContent?.Invoke();
		EngineHost.RunFrames(1);
		for (int i = aiTravellers; i < travellers; i++)
		{
			UIManager.uim.ValiderChoixPersonnage(0);
		}
		UIManager.uim.LancerPartie();
		Assert.True(EngineHost.RunUntil(() => GameManager.gm.gameLaunched, 5f));
	}

	// Humans only, and the first of them has the turn.
	protected static void StartHumanGame(int travellers, bool reversedRoute = false, Action sceneContent = null)
	{
		StartGame(travellers, 0, reversedRoute, sceneContent);
		WaitForNextTurn();
	}

	// The next traveller has the turn and the camera has come back to the board (the farm and the
	// hot spring end the turn by themselves once the zoom on the building is over).
	protected static void WaitForNextTurn()
	{
		Assert.True(EngineHost.RunUntil(() => Current() != null && !PlayerManager.pmscript.DeplacementFait() && !CameraNewControlsScript.ccs.isScripted, 10f));
	}

	protected static PlayerClass MoveByTwoTaps(int stationId)
	{
		PlayerClass mover = Current();
		GameObject station = MainScene.Station(stationId);
		MainScene.Tap(station);
		MainScene.Tap(station);
		return mover;
	}

	// The account has bought the expansion (the billing stand-in's test call), then the menu's
	// setting turns Crossroads on, as a player does.
	protected static void BuyAndTurnOnCrossroads()
	{
		UnityPurchasing.MarkBoughtForTest(Purchaser.kCrossroadsExpansionNonConsumable);
		GameObject menu = new GameObject("Menu");
		PlayerPrefsScript settings = menu.AddComponent<PlayerPrefsScript>();
		settings.purchaser = menu.AddComponent<Purchaser>();
		EngineHost.RunFrames(1);
		settings.Set_PlayWithCrossroads(1);
		UnityEngine.Object.Destroy(menu);
	}

	// At the inn the player leaves the table: the button asks, the second press confirms.
	protected static void StayAtInnAndLeave(PlayerClass p)
	{
		Assert.True(EngineHost.RunUntil(() => !p.isMoving, 5f));
		EngineHost.RunSeconds(1.5f);
		UIManager.uim.QuitRelais(null);
		UIManager.uim.QuitRelais(null);
	}
}
