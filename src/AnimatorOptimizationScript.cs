/*
 * Enables the Animator only while this object's MeshRenderer is visible to some camera, rechecked
 * every fixed step.
 */
using UnityEngine;

public class AnimatorOptimizationScript : MonoBehaviour
{
    Animator anim;
    MeshRenderer mesh;
    void Awake()
    { // Assign the components on scene
        anim = GetComponent<Animator>();
        mesh = GetComponent<MeshRenderer>();
    }

    void FixedUpdate()
    {
        if (anim)
        {
            if (mesh && mesh.isVisible)
            {
                anim.enabled = true;
            }
            else
            {
                // A missing renderer also disables animation.
                anim.enabled = false;
            }
        }
    }
}
