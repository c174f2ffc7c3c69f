/*
 * Clicking DracoPath sends 1 and HydraPath sends 2 to the RythmManager, then the object's
 * BoxCollider is disabled.
 */
using UnityEngine;

public class PathChoserRythm : MonoBehaviour
{
    public GameObject rythmManagerGet;

	void Start ()
    {
	    
	}
	
	void Update ()
    {
	}

    void OnMouseDown()
    {
        Debug.Log(this.gameObject.name + "PathSelected");

        if (this.gameObject.name == "DracoPath"){rythmManagerGet.GetComponent<RythmManager>().setPath(1);}
        if (this.gameObject.name == "HydraPath"){rythmManagerGet.GetComponent<RythmManager>().setPath(2);}

        GetComponent<BoxCollider>().enabled = false;

    }

}
