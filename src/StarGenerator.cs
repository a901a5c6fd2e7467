/*
 * Spawns numOfStars Star objects, one every 0.01 seconds through a coroutine. Star.Initialize
 * parents each to this object and configures it from these public fields, and the stars then orbit
 * this object's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarGenerator : MonoBehaviour
{
    public float spawnProbability;
    public Mesh[] meshes;
    public Material material;
    public int maxDepth;
    public float childScale;

    public float maxRotationSpeed;
    public float[] scales;
    public float maxTwist;
    public int numOfStars;
    public float maxOrbit;
    void Start()
    {
        StartCoroutine(CreateStars());
    }

    void Update()
    {
        
    }

    private IEnumerator CreateStars()
    {
        for (int i = 0; i < numOfStars; i++)
        {
            yield return new WaitForSeconds(0.01f);
            new GameObject("Star").AddComponent<Star>().
                Initialize(this);
        }
    }
}
