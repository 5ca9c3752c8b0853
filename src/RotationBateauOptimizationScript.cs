/*
 * Pauses the sibling RotationYScript whenever the renderer on child GameObject/bat_mer is not
 * visible to any camera, rechecked every physics step.
 */
using UnityEngine;

public class RotationBateauOptimizationScript : MonoBehaviour
{
    RotationYScript rotscript;
    MeshRenderer mesh;

    void Awake()
    {
        rotscript = GetComponent<RotationYScript>();
        mesh = transform.Find("GameObject/bat_mer").GetComponent<MeshRenderer>();
    }

    void FixedUpdate()
    {
        if (rotscript)
        {
            // A missing renderer counts as not visible and leaves rotation disabled.
            if (mesh && mesh.isVisible)
            {
                rotscript.enabled = true;
            }
            else
            {
                rotscript.enabled = false;
            }
        }
    }

}
