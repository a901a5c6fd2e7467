/*
 * Scatters a spawned object at a random offset around where it appears and gives it one of the
 * listed sizes. It then spins the object about its Y axis every frame at a randomly chosen speed.
 */
using UnityEngine;

public class Doctor : MonoBehaviour
{
    public float maxRotationSpeed;
    float rotationSpeed;
    public float[] scales;
    public float scale;
    public float maxOrbit;
    public Vector3 origin;
    void Start()
    {
        rotationSpeed = Random.Range(-maxRotationSpeed, maxRotationSpeed);
        origin = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        transform.position = origin + new Vector3(Random.Range(-100f, 100f), Random.Range(-200f, 200f), Random.Range(-100f, 100f));
        transform.localScale = scales[Random.Range(0, scales.Length)] * Vector3.one;
    }
    void Update()
    {
        transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f);
    }
}
