/*
 * Relays the camera intro-finished call to the CameraManager singleton.
 */
using UnityEngine;

public class CameraAnimationFunction : MonoBehaviour {
	public void OnIntroFinish(){
		CameraManager.Instance.OnIntroFinish ();
	}
}
