/*
 * While its flags are on, turns the focus point 10 degrees per second about its own up axis and
 * each group's children 50 degrees per second; RotateAll and RotateCamera flip those flags.
 */
using UnityEngine;

public class TestPerformanceScript : MonoBehaviour {

	public GameObject perso;
	public GameObject[] groups;

	public bool isRotating;

	public bool isRotatingCamera;
	public GameObject focuspoint;
	
	// Update is called once per frame
	void Update () {
		if (isRotatingCamera)
		{
			focuspoint.transform.Rotate(Vector3.up * Time.deltaTime*10f);
		}
		if (isRotating)
		{
			foreach (GameObject go in groups)
			{
				// Enumerating a Transform yields only its direct children, so deeper objects turn
				// with their parent.
				foreach (Transform trans in go.transform)
				{
					trans.Rotate(new Vector3(0,1,0) * Time.deltaTime*50);
				}
			}
		}
	}
	
	public void RotateAll()
	{
		if (isRotating)
		{
			isRotating = false;
		}
		else
		{
			isRotating = true;
		}
	}
	public void RotateCamera()
	{
		if (isRotatingCamera)
		{
			isRotatingCamera = false;
		}
		else
		{
			isRotatingCamera = true;
		}
	}
}
