using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Classifies a single-finger gesture when the finger lifts and only logs the result.
    /// </summary>
    public class SwipeManager : MonoBehaviour
    {
        Vector3 fp;   //first finger position
        Vector3 lp;   //last finger position
        float dragDistance;  //minimum distance for a swipe to be registered

        void Start()
        {
            // Integer maths truncates before the value becomes a float. For example, a height of
            // 1334 gives 20010 / 100 = 200.
            dragDistance = Screen.height * 15 / 100; //dragDistance is 15% height of the screen
        }

        void Update()
        {
            // With two or more fingers the frame is skipped, so fp and lp keep their old values.
            if (Input.touchCount == 1) // user is touching the screen with a single touch
            {
                Touch touch = Input.GetTouch(0); // get the touch
                if (touch.phase == TouchPhase.Began) //check for the first touch
                {
                    fp = touch.position;
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
                {
                    lp = touch.position;
                }
                else if (touch.phase == TouchPhase.Ended) //check if the finger is removed from the screen
                {
                    // Each axis is tested on its own rather than as a length, so a diagonal under
                    // 15% on both axes counts as a tap.
                    lp = touch.position;  //last touch position

                    //Check if drag distance is greater than 15% of the screen height
                    if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                    {//It's a drag
                     //check if the drag is vertical or horizontal
                        if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                        {   //If the horizontal movement is greater than the vertical movement...
                            if ((lp.x > fp.x))  //If the movement was to the right)
                            {   //Right swipe
                                Debug.Log("Right Swipe");
                            }
                            else
                            {   //Left swipe
                                Debug.Log("Left Swipe");
                            }
                        }
                        else
                        {   //the vertical movement is greater than the horizontal movement
                            if (lp.y > fp.y)  //If the movement was up
                            {   //Up swipe
                                Debug.Log("Up Swipe");
                            }
                            else
                            {   //Down swipe
                                Debug.Log("Down Swipe");
                            }
                        }
                    }
                    else
                    {   //It's a tap as the drag distance is less than 15% of the screen height
                        Debug.Log("Tap");
                    }
                }
            }
        }
    }
}
