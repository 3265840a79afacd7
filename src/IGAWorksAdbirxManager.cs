/*
 * Ends the IgaworksUnityPluginAOS analytics session when the app is paused and starts it again on
 * resume; Start and Analytic_Character do nothing.
 */
using UnityEngine;
using IgaworksUnityAOS;

public class IGAWorksAdbirxManager : MonoSingleton<IGAWorksAdbirxManager> {    
		void Awake(){
			Debug.Log("IGAWorksAdbirxManager Awake");
		}

    void Start () {
			
    }

    public void Analytic_Character(string name){

    }

    /// <summary>
    /// Unity calls this with true on going to the background and false on returning.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			Debug.Log("go to Background");
			IgaworksUnityPluginAOS.Common.endSession();
		} else {
			Debug.Log("go to Foreground");
			IgaworksUnityPluginAOS.Common.startSession();
		}
	}
}
