/*
 * Pauses the RotationYScript on the same object whenever that object's own renderer is not visible
 * to any camera.
 */
using UnityEngine;

public class RotationCloudOptimizationScript : MonoBehaviour
{
    RotationYScript rotscript;
    MeshRenderer mesh;

    void Awake()
    {
        rotscript = GetComponent<RotationYScript>();
        mesh = GetComponent<MeshRenderer>();
    }

    void FixedUpdate()
    {
        // Without a rotation script there is nothing to toggle, so the check is skipped.
        if (rotscript)
        {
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
