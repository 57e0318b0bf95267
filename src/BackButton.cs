/*
 * Returns to the Main Menu scene when this object is clicked or Escape is pressed.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

    void Start () {
	
	}

    void OnMouseDown()
    {
       Application.LoadLevel("Main Menu");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("Main Menu");
        }
    }

}
