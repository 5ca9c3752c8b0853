/*
 * Destroys its own GameObject once time seconds have passed after Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroyFeedbacksScript : MonoBehaviour
{

    public float time;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }
}
