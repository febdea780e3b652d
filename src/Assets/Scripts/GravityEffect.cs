using UnityEngine;
using System.Collections.Generic;

public class GravityEffect : MonoBehaviour
{
    public Vector2 down;
    private Vector2 lastBody;
    public Vector2 mainDown = new Vector2(0f, 0f);
    public List<GameObject> bodyCount = new List<GameObject>();
    GameObject Camera;
    void Start()
    {
        Camera = GameObject.FindGameObjectWithTag("MainCamera");
    }
    void Update()
    {
        // Moves the parent to wherever this child has drifted, then zeroes the local offset. The
        // copy must come first or the drift is lost.
        if (transform.parent.position != transform.position) //neutralising the internal effect of addition of mass due to COM shift( I don't think it really matters so far)
        {
            transform.parent.position = transform.position;
        }
        transform.localPosition = Vector3.zero;
        bodyCount.ForEach(Gravity); //iterating through all the gravitational bodies currently interacting within the field 
    }
    void Gravity(GameObject body) //Gravity function
    {
        float radius = body.GetComponent<CircleCollider2D>().radius;
        down = body.transform.position - transform.position;
        // The pull falls off with distance, not with its square: radius 2 at distance 4 gives 0.05
        // * 2 / 4 = 0.025.
        down = (down.normalized) * (0.05f * radius) / (down.magnitude); //setting gravity to a percentage of radius of the influencing body

        // mainDown is never reset here, so it holds the strongest pull seen so far.
        if (down.magnitude > mainDown.magnitude) //keeping track of the strongest gravitational pull so far
        {
            mainDown = down;
            lastBody = body.transform.position;
        }
        transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(down);
    }
    void OnTriggerEnter2D(Collider2D collision) //triggers only when a gravitational body enters the nav field
    {
        if (collision.gameObject.tag == "Gravitational Body")
        {
            bodyCount.Add(collision.gameObject);
        }
        // The camera list is refreshed on every trigger entry, tagged or not.
        Camera.GetComponent<CameraControl>().UpdateList(bodyCount);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        bodyCount.Remove(collision.gameObject);
        Camera.GetComponent<CameraControl>().UpdateList(bodyCount);
    }
}
