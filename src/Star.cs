/*
 * Builds a star from a randomly branching tree of meshes. A StarGenerator calls the public
 * Initialize on each root, copying its settings and placing it. Start then picks speeds, mesh and
 * material and, below maxDepth, runs a coroutine that adds up to five children, each set up from
 * its parent by the private Initialize. Initialize runs right after AddComponent, before Start, so
 * Start sees the copied values. Roots orbit the generator's position; children spin about their
 * own Y axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star : MonoBehaviour
{

    /// <summary>
    /// Paired index by index with childOrientations; down is absent, so no child grows back toward
    /// its parent.
    /// </summary>
    static Vector3[] childDirections = {
    Vector3.up,
    Vector3.right,
    Vector3.left,
    Vector3.forward,
    Vector3.back };

    /// <summary>
    /// Each rotation turns the child's local up toward the matching direction, e.g. -90 degrees
    /// about z maps up to right, so grandchildren keep growing outward.
    /// </summary>
    static Quaternion[] childOrientations = {
    Quaternion.identity,
    Quaternion.Euler(0f, 0f, -90f),
    Quaternion.Euler(0f, 0f, 90f),
    Quaternion.Euler(90f, 0f, 0f),
    Quaternion.Euler(-90f, 0f, 0f) };

    public float spawnProbability;
    public Mesh[] meshes;
    public Material material;
    public int maxDepth;
    int depth;
    public float childScale;
    Material[,] materials;

    public float maxRotationSpeed;
    float rotationSpeed;
    public float maxTwist;
    public StarGenerator maker;
    public Vector3 origin;
    public float maxOrbit;
    float orbitSpeed;

    public bool isChild = true;
    /// <summary>
    /// One row per depth with t = (i / (maxDepth - 1)) squared, so with maxDepth 3, rows 0 to 2 sit
    /// 0, 0.25 and 1 of the way from white to yellow or cyan; the last row is then overridden with
    /// magenta and red.
    /// </summary>
    void InitializeMaterials()
    {
        materials = new Material[maxDepth + 1, 2];
        for (int i = 0; i <= maxDepth; i++)
        {
            float t = i / (maxDepth - 1f);
            t *= t;
            materials[i, 0] = new Material(material);
            materials[i, 0].color = Color.Lerp(Color.white, Color.yellow, t);
            materials[i, 1] = new Material(material);
            materials[i, 1].color = Color.Lerp(Color.white, Color.cyan, t);
        }
        materials[maxDepth, 0].color = Color.magenta;
        materials[maxDepth, 1].color = Color.red;
    }

    void Start()
    {
        rotationSpeed = Random.Range(-maxRotationSpeed, maxRotationSpeed);
        orbitSpeed = Random.Range(-maxOrbit, maxOrbit);
        transform.Rotate(Random.Range(-maxTwist, maxTwist), 0f, 0f);
        // Children receive their parent's table in Initialize, so only a root builds one.
        if (materials == null)
        {
            InitializeMaterials();
        }
        gameObject.AddComponent<MeshFilter>().mesh = meshes[Random.Range(0, meshes.Length)];
        gameObject.AddComponent<MeshRenderer>().material =
            materials[depth, Random.Range(0, 2)];
        if (depth < maxDepth)
        {
            StartCoroutine(CreateChildren());
        }
    }

    private IEnumerator CreateChildren()
    {
        for (int i = 0; i < childDirections.Length; i++)
        {
            // Each of the five directions is tried once, so a star has at most five children, and
            // the random wait staggers their appearance.
            if (Random.value < spawnProbability)
            {
                yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));
                new GameObject("Star Child").AddComponent<Star>().
                    Initialize(this, i);
            }
        }
    }

    void Initialize(Star parent, int childIndex)
    {
        maxTwist = parent.maxTwist;
        maxRotationSpeed = parent.maxRotationSpeed;
        spawnProbability = parent.spawnProbability;
        meshes = parent.meshes;
        materials = parent.materials;
        maxDepth = parent.maxDepth;
        depth = parent.depth + 1;
        childScale = parent.childScale;
        transform.parent = parent.transform;
        transform.localScale = Vector3.one * childScale;
        // Distance 0.5 + 0.5 * childScale puts the child's centre half a unit plus half its own
        // scaled size from the parent's centre; childScale 0.5 gives 0.75.
        transform.localPosition = childDirections[childIndex] * (1f * 0.5f + 0.5f * childScale);
        transform.localRotation = childOrientations[childIndex];
    }

    void Update()
    {
        if (isChild)
        {
            transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f);
        }
        else
        {
            transform.RotateAround(origin, Vector3.up, orbitSpeed * Time.deltaTime);
        }
    }

    public void Initialize(StarGenerator maker)
    {
        maxOrbit = maker.maxOrbit;
        isChild = false;
        this.maker = maker;
        meshes = maker.meshes;
        material = maker.material;
        maxTwist = maker.maxTwist;
        maxRotationSpeed = maker.maxRotationSpeed;
        spawnProbability = maker.spawnProbability;
        maxDepth = maker.maxDepth;
        childScale = maker.childScale;
        Vector3 position = new Vector3(Random.Range(-500f, 500f), Random.Range(-100f, 100f), Random.Range(-500f, 500f));
        transform.parent = maker.transform;

        // Re-rolls in a wider box until the star is at least 20 units from the generator.
        while (position.magnitude < 20f)
        {
            position = new Vector3(Random.Range(-3000f, 3000f), Random.Range(-1000f, 1000f), Random.Range(-3000f, 3000f));

        }
        transform.localScale = maker.scales[Random.Range(0, maker.scales.Length)] * Vector3.one;
        transform.localPosition = position;
        origin = maker.transform.position;

    }
}
