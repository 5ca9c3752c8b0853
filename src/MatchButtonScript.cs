/*
 * Holds a match id string on a button, with two public handler methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchButtonScript : MonoBehaviour {

    public string matchid;
    public void RejoindreMatch()
    {
    }
    public void AvoirListeJoueurs()
    {
    }
}
