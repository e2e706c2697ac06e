// Stand-in for the vehicle controller that drives the truck: it keeps the truck's Rigidbody and
// drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public static RCCCarControllerV2 instance;

    public Rigidbody rigid;

    void Awake()
    {
        instance = this;
        rigid = GetComponent<Rigidbody>();
    }
}
