/*
 * When a Player-tagged collider enters this trigger, it activates the next checkpoint, hides this
 * one and moves the shared arrow on to its next target.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    public GameObject nextPoint;

    public GameObject DirectionalArrow;

	void OnTriggerEnter(Collider other)
    {

        if(other.gameObject.tag =="Player")
        {
            nextPoint.SetActive(true);

            gameObject.SetActive(false);

            DirectionalArrow.GetComponent<ArrowLookAt>().updateTarget();
        }
    }

}
