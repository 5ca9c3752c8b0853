/*
 * Spins the object about its local up axis at speed degrees per second.
 */
using UnityEngine;

public class RotationYScript : MonoBehaviour {

    public float speed;

    void Update () {
        transform.Rotate(Vector3.up * speed * Time.deltaTime, Space.Self);
    }
}
