/*
 * Each LateUpdate turns this transform toward a fixed x angle at speed degrees per second, and
 * LightsOnOff toggles the truck lights object and its button sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class dayNight : MonoBehaviour
{
	public GameObject Trucklights;
	public Sprite lightsOn;
	public Sprite lightsOff;
	public Button lightsButton;

	public float speed = 2f;
	public float CurrentRotationx; 

	bool islightsOn;

	// Use this for initialization
	void Start () {

	}
	
	void LateUpdate () {

		// CurrentRotationx is not changed in this class: 0 turns toward 90 degrees on x, 90 turns
		// toward -5, and any other value leaves rotation alone.
		if (CurrentRotationx == 0) {
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(90, 0, 0), speed * Time.deltaTime);
		}else
		if (CurrentRotationx == 90) {
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(-5, 0, 0), speed * Time.deltaTime);
		}

	}

	public void LightsOnOff()
	{
		// islightsOn starts false, so the first press turns the lights on.
		if (islightsOn == true) {
			Trucklights.SetActive(false);
			lightsButton.image.sprite = lightsOff;
			islightsOn = false;
		}
		else if (islightsOn == false){
			Trucklights.SetActive(true);
			lightsButton.image.sprite = lightsOn;
			islightsOn = true;
		}

		
	}
}
