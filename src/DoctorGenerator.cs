/*
 * Spawns numOfDoctors copies of the prefab at this object's position, one every 0.01 seconds
 * through a coroutine, and each copy's own Start is what scatters and sizes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoctorGenerator : MonoBehaviour
{
    public float maxRotationSpeed;
    public float[] scales;
    public float maxTwist;
    public int numOfDoctors;
    public float maxOrbit;
    public Transform prefab;
    void Start()
    {
        StartCoroutine(CreateDoctors());
    }

    void Update()
    {

    }

    private IEnumerator CreateDoctors()
    {
        // With numOfDoctors at zero or below, nothing is spawned.
        for (int i = 0; i < numOfDoctors; i++)
        {
            yield return new WaitForSeconds(0.01f);
            Instantiate(prefab, transform.position, Quaternion.identity);
        }
    }
}
