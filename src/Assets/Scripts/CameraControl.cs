using UnityEngine;
using System;
using System.Collections.Generic;

public class CameraControl : MonoBehaviour
{
    GameObject player; //player object reference
    Vector3 offset = new Vector3(0f, 0f, -10f); //offset form the player object
    public float maxSize = 10f; //maximum zoom size in case there are only two points
    public float minSize = 3f; //minimum zoom size in case one point overlaps on left with another point on the right
    public float straySize = 4f; //when player strays out. This isn't needed in normal conditions as when the player strays 
    // the camera loses track of it as something behind is coming into focus but requirement is that player has to be in view at all times
    public List<GameObject> trackCount = new List<GameObject>(); //the list of objects the camera keeps track of currently
    private Vector2 lastBL;
    private Vector2 lastTR;
    private float upChange;
    private float downChange; //the change that needs to be done when contract has to be done
    private float finalChange;
    private Vector3 distanceToPlayer; //vector distance to player
    private Vector3 adjustedMidPoint; //adjusted mid point that has to be done if the player is far away or close 
    public float margin = 0.5f; //nudging the extreme bodies to a margin below it so that they don't overlap
    public float playeroffset = 0.5f; //this is again to adjust the position a little away from the midpoint if camera has to keep track of the player when they go away or come closer
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        trackCount.Add(player); //adding the player to trackCount as it needs to be tracked all the time

    }

    void Update()
    {
        // Only the player is being tracked, so the camera snaps onto it at the fixed stray size.
        if (trackCount.Count <= 1 && trackCount.Contains(player)) //This condition ensures that when the player strays away, the camera just zooms in and keeps track of the player
        {
            transform.position = player.transform.position + offset;
            Camera.main.orthographicSize = straySize;
        }
        else{
            Vector2 bottomLeft = BottomLeft(trackCount);
            Vector2 topRight = TopRight(trackCount);
            float blX = Camera.main.WorldToViewportPoint(bottomLeft).x;
            float blY = Camera.main.WorldToViewportPoint(bottomLeft).y; //distance to corners of viewport
            float trX = 1f - Camera.main.WorldToViewportPoint(topRight).x;
            float trY = 1f - Camera.main.WorldToViewportPoint(topRight).y; //distance to corners of viewport from opp direction

            Vector3 midPoint = new Vector3((bottomLeft.x + topRight.x) / 2f, (bottomLeft.y + topRight.y) / 2f, 0f); //midPoint of the camera view
            //The following stuff is a classic illustration of how fucking ugly this looks in code but a simple math trick lets us decide if the camera has to zoom in or out

            downChange = Mathf.Min(blX, blY, trX, trY);
            float size = Camera.main.orthographicSize; //camera vision size
            // Both branches take the same step. When all four slacks are exactly zero, the size is
            // left unchanged.
            if (blX > 0 || blY > 0 || trX > 0 || trY > 0)
            {
                size -= downChange;
            }
            else if (blX < 0 || trX < 0 || blY < 0 || trY < 0)
            {
                size -= downChange;
            }

            if (size < minSize)
            {
                size = minSize; //Horsey boost of lipit to minSize coz the bodies blend into each other
            }
            else if (size > maxSize)
            {
                size = maxSize; //Horsey boost of lipit to maxSize coz don't wanna interfere with the windows for a very big distance
            }
            Camera.main.orthographicSize = size;
            distanceToPlayer = player.transform.position - midPoint; //distance to the player which we calculated earlier always;
            // With playeroffset 0.5, a midpoint of (0,0) and a player at (4,2) give (2,1), halfway
            // toward the player.
            adjustedMidPoint = midPoint + distanceToPlayer * playeroffset; //Adjusting it to ourskewed midPoint so that the guy stays in view à la Mario Bother's and the timer doesn't get trimmed off
            // Places the camera 10 units back along its own facing, so its depth never depends on
            // the tracked bodies.
            transform.position = adjustedMidPoint - 10 * transform.forward;
        }

    }

    public void UpdateList(List<GameObject> newCount) //This is to keep track of which bodies to be seen all the time
    {
        foreach (GameObject body in newCount) //Ugly and inefficient but can't think of another way which doesn't even make this manadatory but yeah worth a shot
        {
            if (!trackCount.Contains(body)) //If body not already tracked by camera then add to list
            {
                trackCount.Add(body);
            }
        }
        // Iterates over a copy because removing from trackCount while enumerating it would throw.
        // The player is never removed here.
        foreach (GameObject body in new List<GameObject>(trackCount)) //Remove if the camera shouldn't track it any more (basically when gravity influence no longer affects the player)
        {
            if (!newCount.Contains(body) && body != player)
            {
                trackCount.Remove(body);
            }
        }
    }

    Vector2 BottomLeft(List<GameObject> bodies) //this function iterates through the tracked objects as maintained by the current camera controller instance
    {
        // Starting from the camera's own position means the box always contains the camera's
        // current spot. The box is also padded by margin on each side.
        float minX = transform.position.x;
        float minY = transform.position.y;
        foreach (GameObject body in bodies)
        {
            float tpX = body.transform.position.x;
            float tpY = body.transform.position.y;
            if (tpX < minX)
            {
                minX = tpX;
            }
            if (tpY < minY) //if any point is below the current minimum then update it
            {
                minY = tpY;
            }

        }
        return new Vector2(minX - margin, minY - margin);
    }

    Vector2 TopRight(List<GameObject> bodies)
    {
        float maxX = transform.position.x;
        float maxY = transform.position.y;
        foreach (GameObject body in bodies)
        {
            float tpX = body.transform.position.x;
            float tpY = body.transform.position.y;
            if (tpX > maxX)
            {
                maxX = tpX;
            }
            if (tpY > maxY)
            {
                maxY = tpY;
            }

        }
        return new Vector2(maxX + margin, maxY + margin);
    }
}
