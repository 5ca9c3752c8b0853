/*
 * Pauses the sibling RotationYScript whenever the renderer on child Cochons is not visible to any
 * camera, rechecked every physics step.
 */
using UnityEngine;

public class RotationCochonOptimizationScript : MonoBehaviour
{
    RotationYScript rotscript;
    MeshRenderer mesh;

    void Awake()
    {
        rotscript = GetComponent<RotationYScript>();
        mesh = transform.Find("Cochons").GetComponent<MeshRenderer>();
    }

    void FixedUpdate()
    {
        if (rotscript)
        {
            // A missing renderer leaves rotation off.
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
