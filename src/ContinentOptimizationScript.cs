/*
 * Shows or hides the linked journee object depending on whether this mesh is visible to any
 * camera. This applies only once the game is launched and only for journeys other than the
 * player's current one, whose object is left untouched. Initialize, called every frame, mirrors
 * journeeid once when isAidoToTokyo is set.
 */
using UnityEngine;

public class ContinentOptimizationScript : MonoBehaviour {

    public GameObject journee;

    public int journeeid;

    private MeshRenderer mesh;

    private bool isRemapped;

    void Awake () {
        mesh = GetComponent<MeshRenderer>();
    }
	


	void Update () {
        Initialize();

        if (GameManager.gm.gameLaunched == true && journeeid != PlayerManager.pmscript.idJourney)
        {
            // isVisible is true while any camera renders the mesh. A missing MeshRenderer counts
            // as not visible and hides journee.
            if (mesh && mesh.isVisible)
            {
                if (!journee.activeSelf)
                {
                    journee.SetActive(true);
                }
            }

            else
            {
                if (journee.activeSelf)
                {
                    journee.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame from Update and remaps journeeid once when isAidoToTokyo is set.
    /// </summary>
    public void Initialize()
    {
        if(GameManager.gm.isAidoToTokyo && !isRemapped)
        {
            isRemapped = true;
            if (journeeid == 1)
            {
                journeeid = 4;
            }
            else if (journeeid == 2)
            {
                journeeid = 3;
            }
            else if (journeeid == 3)
            {
                journeeid = 2;
            }
            else if (journeeid == 4)
            {
                journeeid = 1;
            }
        }
    }
}
