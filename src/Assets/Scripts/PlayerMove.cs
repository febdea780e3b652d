using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private Vector3 lastPos;
    public Vector2 displacement;
    public Vector2 velocity;
    public Vector3 direction;
    public float turnSpeed;
    public float thrust;
    private Quaternion lookRotation;
    public float brake = 0.1f;
    public bool Landed;
    private Vector2 originalCOM;
    private Vector3 EulerAngleVelocity = new Vector3(0, 100, 0);
    // Start is called before the first frame update
    void Start()
    {
        lastPos = transform.position;
        originalCOM = gameObject.GetComponent<Rigidbody2D>().centerOfMass;

    }

    // Update is called once per frame
    void Update()
    {
        displacement = transform.position - lastPos;
        // Speed comes from the transform's frame-to-frame movement, not from the Rigidbody2D.
        velocity = displacement / Time.deltaTime;
        lastPos = transform.position;
        Debug.DrawRay(transform.position, transform.up, Color.red, Time.deltaTime, false);


        direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);
        lookRotation = Quaternion.FromToRotation(transform.up, direction);

        if (Input.GetKey("escape"))
        {
            Application.Quit(); //easy escape hatch for now, as control handling is going to be better with the spaceship instead of running around as a bee
        }
        if (!Landed)
        {
            if (Mathf.Abs(direction.x) > 0.1f)
            {
                // Turns by this many degrees per frame about z. Positive horizontal input turns
                // clockwise.
                transform.Rotate(-direction.x * turnSpeed * Vector3.forward); //rotation of the blob along with it's child[reason for star like structure instead of amoeba like] 
            }
            if (Input.GetKey(KeyCode.Space))
            {
                //Thrust coz you need to explore the galaxy a little don't you?
                gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thrust);
            }
        }



        if (velocity.magnitude > 2.2f)
        {
            // Kicks in above a speed of 2.2 and pushes back with brake * (speed - 1.2). With brake
            // 0.1, a speed of 3 gives 0.18.
            gameObject.GetComponent<Rigidbody2D>().AddForce(-velocity.normalized * brake * (velocity.magnitude - 1.2f)); //manual drag since the gravity affects multiple parts of the player
        }


    }
    public void Land()
    {
        Vector2 COM = gameObject.GetComponent<Rigidbody2D>().centerOfMass;
        // Lowers the centre of mass relative to its current value, so repeated calls keep lowering
        // it. The collision handler instead sets y to -0.08 outright.
        COM.y -= 0.08f;
        gameObject.GetComponent<Rigidbody2D>().centerOfMass = COM; //Landing is done by shifting the COM a little lower so that the player gets landed gently and we can attach the gravity to it. 
        //The effect is played secondarily if the player maintains upright position instead of crashing.
        Landed = true;
    }

    /// <summary>
    /// Runs on every physics step while touching, so forces here repeat each step. Steering in
    /// Update stays off while Landed.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision) //is the player in contact with a landable body
    {
        if (collision.transform.tag == "Landable Body")
        {
            Landed = true;
            Vector2 COM = gameObject.GetComponent<Rigidbody2D>().centerOfMass;
            COM.y = -0.08f; //Changing the COM so that the player lands with it's feet where you want it to land instead of butt first.
            gameObject.GetComponent<Rigidbody2D>().centerOfMass = COM;
            if (Mathf.Abs(direction.x) > 0.1f)
            {
                transform.GetComponent<Rigidbody2D>().AddTorque(-direction.x * 0.03f);
                //small torque to tilt the landed player left or right
            }
            if (Input.GetKey(KeyCode.Space))
            {
                // Below a speed of 0.4, the push is 50 times the normal thrust.
                if (velocity.magnitude < 0.4f)
                {
                    gameObject.GetComponent<Rigidbody2D>().AddForce(50 * transform.up * thrust);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thrust);
                }
                //Thrusty thrusty travolta hot stuff there coz you need to explore the galaxy a little don't you?
            }

        }

    }

    /// <summary>
    /// Any collision ending, tagged or not, restores the starting centre of mass and clears Landed.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        gameObject.GetComponent<Rigidbody2D>().centerOfMass = originalCOM;
        Landed = false;
    }

}
