/*
 * Reaching this point freezes the game at timeScale 0 and runs coroutines that wait on real time,
 * because scaled time does not advance while frozen. After 1 second the BlackOut object is shown.
 * After 3 more seconds the next point is activated, the arrow is advanced, the unloaded cargo
 * objects are swapped for the loaded ones and timeScale returns to 1. Six seconds after the
 * blackout starts, the fade camera is reset and disabled. Dropped goods call countDroppedObjects
 * to refresh the remaining-count text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PickupPoint : MonoBehaviour
{

    public GameObject nextPoint;
    public GameObject currentPoint;
    public GameObject DirectionalArrow;
    public GameObject fadeCamera;

    public GameObject loadedObjects;
    public GameObject objectsToUnload;
    public bool isTriggered;

    public int totalObjects;
    public int objectsDropped;
    public Text total;
    public Text contained;
    public bool unloadObjects;
    public GameObject BlackOut;

    void OnTriggerEnter(Collider other)
    {
       
            if (other.gameObject.tag == "Player")
            {
                // DisableObjects checks and clears this flag, so two entries inside the one-second
                // wait still start the blackout only once.
                isTriggered = true;
                Time.timeScale = 0;
                StartCoroutine(DisableObjects(1));
            }
        
    }




    void EnableFadeCamera()
    {
        BlackOut.SetActive(true);
        StartCoroutine(ObjectsToloadAndUnLoad(3));

    }

    public void countDroppedObjects()
    {
        objectsDropped++;

        updateObjectsCounter();
    }

    public void updateObjectsCounter()
    {
        // Shows the goods still held: with totalObjects 10 and 3 dropped, it shows 7.
        contained.text = (totalObjects - objectsDropped).ToString();

    }


    void ObjectsToloadAndUnLoad()
    {
        objectsToUnload.SetActive(false);
        loadedObjects.SetActive(true);

    }

    void Kinematic()
    {
        RCCCarControllerV2.instance.rigid.isKinematic = true;
    }
    void FalseKinematic()
    {
        RCCCarControllerV2.instance.rigid.isKinematic = false;
    }

    IEnumerator DisableObjects(float delay)
    {
        while (true)
        {
     
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            // realtimeSinceStartup keeps counting while timeScale is 0, which WaitForSeconds would
            // not, so this frame-by-frame wait can finish during the freeze.
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }


            if (isTriggered == true)
            {
                isTriggered = false;
                EnableFadeCamera();

                StartCoroutine(DisableFadeCamera(6));
            }
            break;
        }
    }

    IEnumerator DisableFadeCamera(float delay)
    {

        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            // Setting alpha back to 0 and fadeDir back to -1 puts the fader in its starting state
            // for the next time it is enabled.
            fadeCamera.GetComponent<FadeOutCamera>().alpha = 0;

            fadeCamera.GetComponent<FadeOutCamera>().fadeDir = -1;

            fadeCamera.SetActive(false);

            break;
        }

    }

    IEnumerator ObjectsToloadAndUnLoad(float delay)
    {
        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            nextPoint.SetActive(true);

            DirectionalArrow.GetComponent<ArrowLookAt>().updateTarget();

            currentPoint.SetActive(false);

            objectsToUnload.SetActive(false);
            loadedObjects.SetActive(true);
            // This ends the freeze that OnTriggerEnter started, so it must run before play can
            // continue.
            Time.timeScale = 1;

            BlackOut.SetActive(false);
            break;
        }
    }

}
