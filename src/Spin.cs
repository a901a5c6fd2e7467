/*
 * Sets the body spinning instantly about local axis (-1, 0, 1) at start.
 */
using UnityEngine;

public class Spin : MonoBehaviour
{
    Rigidbody rb;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.AddRelativeTorque(new Vector3(-1, 0, 1) * 5, ForceMode.VelocityChange);
    }

}
