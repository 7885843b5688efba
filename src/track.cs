/*
 * Pushes a 2D rigidbody along its local right axis with braapPower force on each physics step
 * while D is held.
 */
using UnityEngine;

public class track : MonoBehaviour
{

    public float braapPower = 10f;

    private bool dKeyDown;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Key state is sampled per frame here and consumed in FixedUpdate.
        if (Input.GetKey(KeyCode.D))
        {
            dKeyDown = true;
        }
        else
        {
            dKeyDown = false;
        }
    }

    void FixedUpdate()
    {


        Rigidbody2D rb = GetComponent<Rigidbody2D>();

        if (dKeyDown)
        {
            rb.AddForce(transform.right * braapPower);
            Debug.Log("d");
        }
    }
}
