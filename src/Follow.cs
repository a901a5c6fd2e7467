/*
 * Camera behaviour: while Jump is held it turns to look straight down, clears the listed texts and
 * starts following. From then on, after each frame's movement, it sits 30 units above the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Follow : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset = new Vector3(0f, 30f, 0f);
    private bool follow;
    private bool attached = true;
    public Text[] texts;

    void LateUpdate()
    {
        if (attached && Input.GetButton("Jump"))
        {
            transform.rotation = Quaternion.Euler(90f, 180f, 0f);
            follow = true;
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = string.Empty;
            }
        }
        if (follow)
        { 
            transform.position = player.transform.position + offset;           
        }
    }
}
