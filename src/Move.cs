/*
 * Drives the player ball, which hangs on a joint until Jump is first pressed and is then steered
 * by input, with a custom downward force and a jump on a five-second cooldown. Touching objects
 * tagged Doctor adds score and touching one tagged Newton wins. Dropping below height 60 loses,
 * and after either outcome Jump reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Move : MonoBehaviour
{
    public float speed = 25f;
    public float gravity = 0.35f;
    public Vector3 movement = Vector3.zero;
    private Rigidbody rb;
    private bool canMove;
    /// <summary>
    /// Time of day of the last special jump; starting at ten seconds past midnight makes the first
    /// jump available at once on most of the day.
    /// </summary>
    System.TimeSpan lastPressed = new System.TimeSpan(0, 0, 0, 10, 0);
    int specialsUsed;
    public Text countText;
    public Text winText;
    public Text startText;
    public Text timerText;
    private int count;
    private bool isLose;
    private bool isWin;
    AudioSource audio;
    AudioSource audio2;
    void Start()
    {
        audio = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody>();
        count = 0;
        SetCountText();
        winText.text = string.Empty;
    }
    
    void FixedUpdate()
    {
        // Cooldown display: five plus the truncated, negative seconds since the last jump, floored
        // at zero; pressed 2.4 s ago gives (int)-2.4 = -2, so 3 is shown.
        timerText.text = (System.Math.Max(0, 5 + (int)(lastPressed - System.DateTime.Now.TimeOfDay).TotalSeconds)).ToString();
        // isWin is tested first, so a win outranks a later fall below the lose height.
        if (!isWin && isLose)
        {
            winText.text = "OH NO GRAVITY IS ERROR!";
            rb.AddForce(new Vector3(0, 100, 0) * speed);
            startText.text = "Press Space to Restart";
            if (Input.GetButton("Jump"))
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else if (isWin)
        {
            startText.text = "Press Space to Restart";
            if (Input.GetButton("Jump"))
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            if (canMove)
            {
                float moveHorizontal = Input.GetAxis("Horizontal"); 
                float moveVertical = Input.GetAxis("Vertical"); 
                if (Input.GetButton("Jump"))
                {
                    if (System.DateTime.Now.TimeOfDay - lastPressed >= new System.TimeSpan(0, 0, 0, 5, 0))
                    {
                        specialsUsed++;
                        lastPressed = System.DateTime.Now.TimeOfDay;
                        rb.velocity = new Vector3(rb.velocity.x, 8f, rb.velocity.z);
                        movement.y *= 2;
                    }
                }
                // The y part is -gravity/speed so that after scaling by speed the downward force
                // equals gravity; with 0.35 and 25 that is -0.014 * 25 = -0.35.
                movement = new Vector3(-moveHorizontal, -gravity / speed, -moveVertical);
                rb.AddForce(movement * speed);
            }
            // This comes after the canMove block, so the press that frees the ball does not also
            // jump in that step.
            if (!canMove && Input.GetButton("Jump"))
            {
                float moveHorizontal = Input.GetAxis("Horizontal"); 
                float moveVertical = Input.GetAxis("Vertical");
                Destroy(GetComponent<FixedJoint>());
                canMove = true;
                rb.mass = 1;
                movement = new Vector3(-moveHorizontal, -gravity / speed, -moveVertical);
            }
        }
        CheckLose();
    }

    private void CheckLose()
    {
        if (transform.position.y < 60)
            isLose = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Doctor"))
        {
            audio.Play();
            other.gameObject.SetActive(false);
            // Score grows by the Doctor's x scale truncated to an integer, so a scale of 2.7 adds
            // 2.
            count += (int)other.gameObject.transform.localScale.x;
            SetCountText();
        }
        else if (other.gameObject.CompareTag("Newton"))
        {
            audio.Play();
            winText.text = "YOU HIT NEWTON ON THE HEAD. THE WORLD IS SAVED!!!!";
            other.gameObject.SetActive(false);
            count += 10000;
            SetCountText();
            isWin = true; 
        }
    }

    void SetCountText()
    {
        countText.text = "Score: " +  count.ToString();
        Debug.Log(countText);
    }
}
