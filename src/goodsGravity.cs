/*
 * A cargo piece stays as it is for half a second after Start, then is handed to physics with
 * gravity. When it hits a Terrain-tagged object, it detaches, is destroyed, tells the pickup point
 * to lower its remaining count and adds to the static itemsDropped that game_Manager uses for the
 * score penalty.
 */
using UnityEngine;

public class goodsGravity : MonoBehaviour {

    public GameObject pickupPoint;

    public static int itemsDropped;

	// Use this for initialization
	void Start () {

        Invoke("TurnOnGravity", 0.5f);

        // Every piece resets the shared static count in its own Start, so the count only covers
        // drops after the last piece started.
        itemsDropped = 0;
    }
	
    void TurnOnGravity()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gameObject.GetComponent<Rigidbody>().useGravity = true;
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Terrain")
        {
            gameObject.transform.parent = null;

            Destroy(gameObject);

            pickupPoint.GetComponent<PickupPoint>().countDroppedObjects();

            itemsDropped++;
        }
    }
}
