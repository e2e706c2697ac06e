using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Points the arrow at targets[i]; checkpoints and pickup points advance i, so the list order must
/// match the order they are reached.
/// </summary>
public class ArrowLookAt : MonoBehaviour
{
    public int i;

	public List<GameObject> targets = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Throws once i passes the last target, so the list needs one entry per advance.
        transform.LookAt(targets[i].transform);
	}

    public void updateTarget()
    {
        i++;
    }
}
