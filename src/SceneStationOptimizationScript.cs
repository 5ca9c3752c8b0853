/*
 * Deactivates its own GameObject, with its children, as soon as Start runs.
 */
using UnityEngine;

public class SceneStationOptimizationScript : MonoBehaviour
{
    void Start()
    {
        this.gameObject.SetActive(false);
    }
}
