/*
 * Sets the shared flag that GameControl checks before it accepts continue input.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour {
	
    public void Enable()
    {
        GameControl.instance.continueButtonEnabled = true;
    }
}
