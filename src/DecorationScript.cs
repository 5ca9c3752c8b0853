/*
 * Spawns the puff prefab at the child "ad_ferme" position, using the prefab's own rotation.
 */
using UnityEngine;

public class DecorationScript : MonoBehaviour
{

    public GameObject puff;

    public void PopPuff()
    {
        Instantiate(puff, transform.Find("ad_ferme").transform.position, puff.transform.rotation);
    }
}
