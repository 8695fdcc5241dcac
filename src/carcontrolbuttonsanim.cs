/*
 * Tilts the car's control button objects with iTween: each press handler rotates its button to a
 * fixed angle over one second, and the matching release handler rotates it back to zero.
 */
using UnityEngine;

public class carcontrolbuttonsanim : MonoBehaviour {

	public void racedown(GameObject racebutton){
		// Only the x angle is given, so the button tips forward 45 degrees about that axis alone.
		iTween.RotateTo (racebutton,iTween.Hash("x",45f,"time",1f));
	}
	public void raceup(GameObject racebutton){
		iTween.RotateTo (racebutton,iTween.Hash("x",0f,"time",1f));
	}
	public void breakdown(GameObject brakebutton){
		// The brake tips 30 degrees, less than the race button's 45.
		iTween.RotateTo (brakebutton,iTween.Hash("x",30f,"time",1f));
	}
	public void breakup(GameObject brakebutton){
		iTween.RotateTo (brakebutton,iTween.Hash("x",0f,"time",1f));
	}
	public void leftbuttondown(GameObject leftbutton){
		iTween.RotateTo (leftbutton,iTween.Hash("y",45f,"time",1f));
	}
	public void leftbuttonup(GameObject leftbutton){
		iTween.RotateTo (leftbutton,iTween.Hash("y",0f,"time",1f));
	}
	public void rightbuttondown(GameObject rightbutton){
		// The right button turns -45 on y, mirroring the left button's +45.
		iTween.RotateTo (rightbutton,iTween.Hash("y",-45f,"time",1f));
	}
	public void rightbuttonup(GameObject rightbutton){
		iTween.RotateTo (rightbutton,iTween.Hash("y",0f,"time",1f));
	}
	public void handbrakedown(GameObject rightbutton){
	}
	public void handbrakeup(GameObject rightbutton){
	}
	public void allbutton(GameObject rightbutton){
	}
}
