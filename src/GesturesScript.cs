/*
 * Moves the player onto a double-tapped object tagged "Station", listening to EasyTouch
 * double-taps only while enabled. Offline play also requires the local turn and that all players
 * have a character; online play moves without these checks.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class GesturesScript : MonoBehaviour {
  private void OnEnable()
  {
      EasyTouch.On_DoubleTap += On_DoubleTap;
  }
  
  private void OnDisable()
  {
      EasyTouch.On_DoubleTap -= On_DoubleTap;
  }
  
  private void OnDestroy()
  {
      EasyTouch.On_DoubleTap -= On_DoubleTap;
  }
  
  public void On_DoubleTap(Gesture gesture)
  {
		if(gesture.pickedObject && gesture.pickedObject.CompareTag("Station")){
			  if(GameManager.gm.offlineGame) //Local
			  {
					 if(GameManager.gm.isMyTurn && PlayerManager.pmscript.AllPlayersHaveCharacter())
					 {
						 PlayerManager.pmscript.DeplacerJoueurSurStation(gesture.pickedObject);
					 }
			  }
			  else   //Online
			  {
					 PlayerManager.pmscript.DeplacerJoueurSurStation(gesture.pickedObject);
			  }
		}
		
  }
}
