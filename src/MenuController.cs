using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update()
    {

        if(Input.GetKeyDown (KeyCode.Space))
        {
            // Space quits the app; Application.Quit does nothing in the editor.
            Application.Quit();
        }
		
	}

    public void StartGame()

    {

        // Button handler that loads the play scene "v".
        SceneManager.LoadScene("v");

    }
    public void CharSel()

    {

        SceneManager.LoadScene("Charui");

    }
}
