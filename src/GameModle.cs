/*
 * Empty component whose constructor, Start and Update do nothing.
 */
using UnityEngine;

public class GameModle : MonoBehaviour {

    public GameModle()
    {
    }
    // Use this for initialization
	void Start () 
    {
        

	}

	// Update is called once per frame
	void Update () {
	
	}

}
