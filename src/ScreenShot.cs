/*
 * While C is held, every frame saves a numbered screenshot at four times screen resolution.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

    int count=0;
	
	void Update () {

        if(Input.GetKey(KeyCode.C))
        {
            count++;
            Debug.Log("ScreenShot" + count + "created");

            string screenshotname="ScreenShot" + count + ".png";
            Application.CaptureScreenshot(screenshotname, 4);
        }
	}
}
