using UnityEngine;

public class CharCreator : MonoBehaviour {

    /// <summary>
    /// This component only exposes a field and runs no logic.
    /// </summary>
    public GameObject hola;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
