/*
 * Clicking a path object starts the melody game on the constellation matched by exact object name:
 * LupusPath sends 1, CapricornPath 2, TaurusPath 3.
 */
using UnityEngine;

public class PathChoser : MonoBehaviour
{
    public GameObject melodyManagerGet;

	void Start ()
    {
	    
	}
	
	void Update ()
    {
	}

    void OnMouseDown()
    {
        Debug.Log(this.gameObject.name + "PathSelected");

        if (this.gameObject.name == "LupusPath"){melodyManagerGet.GetComponent<MelodyManager>().setPath(1);}
        if (this.gameObject.name == "CapricornPath"){melodyManagerGet.GetComponent<MelodyManager>().setPath(2);}
        if (this.gameObject.name == "TaurusPath"){melodyManagerGet.GetComponent<MelodyManager>().setPath(3);}

        // Turned off so the same path can't be chosen again.
        GetComponent<BoxCollider>().enabled = false;

    }

}
