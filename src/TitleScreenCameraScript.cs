/*
 * Swings the title camera along a spherical arc from the sunrise marker to the sunset marker,
 * hiding both markers and turning its yaw from 30 to -30 degrees as it goes.
 */
using UnityEngine;

public class TitleScreenCameraScript : MonoBehaviour {
	
	public Transform sunrise;
	public Transform sunset;
	

	public float journeyTime = .025F;
	private float startTime;
	private Vector3 startAng;
	private Vector3 endAng;
	
	void Start() {
		startTime = Time.time;
		startAng = new Vector3(5,30,0);
		endAng = new Vector3(5, -30, 0);
		
		sunrise.GetComponent<Renderer>().enabled = false;
		sunset.GetComponent<Renderer>().enabled = false;
	}
	
	void Update () {
		Vector3 center = (sunrise.position + sunset.position) * .5F;
		center -= new Vector3(0, 1, 0);
		
		Vector3 riseRelCenter = sunrise.position - center;
		Vector3 setRelCenter = sunset.position - center;
		
		// Slerp and Lerp clamp this fraction to 0–1, so after journeyTime seconds the camera stays
		// at the sunset end.
		float fracJourney = (Time.time - startTime) / journeyTime;
		transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracJourney);
		transform.position += center;
		transform.eulerAngles = Vector3.Lerp(startAng, endAng, fracJourney);
		
	}
}
