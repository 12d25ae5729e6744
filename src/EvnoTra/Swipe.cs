/*
 * Turns arrow keys and one-finger drags into left or right moves of UISwipablesManager. A touch
 * start records the origin and begins a drag; while dragging, the offset from that origin is
 * measured each frame, and once it exceeds 125 pixels a mostly horizontal offset triggers one move
 * and the drag is reset, so one swipe moves at most once.
 */
using UnityEngine;

namespace EvnoTra 
{
    public class Swipe : MonoBehaviour
    {

        private bool tap;
        private bool isDraging = false;

        private Vector2 startTouch, swipeDelta;

        private void Update()
        {
            tap = false;

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                UISwipablesManager.Instance.MoveLeft();
            }

            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                UISwipablesManager.Instance.MoveRight();
            }

            if (Input.touches.Length > 0)
            {
                if(Input.touches[0].phase == TouchPhase.Began)
                {
                    tap = true;
                    isDraging = true;
                    startTouch = Input.touches[0].position;
                }
                else if(Input.touches[0].phase == TouchPhase.Canceled || Input.touches[0].phase == TouchPhase.Ended)
                {
                    isDraging = false;
                    Reset();
                }
            }

            swipeDelta = Vector2.zero;
            if (isDraging)
            {
                if(Input.touches.Length > 0)
                {
                    swipeDelta = Input.touches[0].position - startTouch;
                }

                else if(Input.GetMouseButton(0))
                {
                    swipeDelta = (Vector2)Input.mousePosition - startTouch;
                }
            }

            if(swipeDelta.magnitude > 125)
            {
                float x = swipeDelta.x;
                float y = swipeDelta.y;

                if(Mathf.Abs(x) > Mathf.Abs(y))
                {
                    // Dragging toward negative x calls MoveRight, and toward positive x calls
                    // MoveLeft; for example an offset of (-200, 30) has a length above 125 and |x|
                    // > |y|, so MoveRight runs.
                    if (x < 0)
                    {

                        UISwipablesManager.Instance.MoveRight();
                    }

                    else
                    {
                        UISwipablesManager.Instance.MoveLeft();
                    }
                }



                // Reset also runs for mostly vertical offsets, so those end the drag without
                // moving anything.
                Reset();
            }
        }


        private void Reset()
        {
            startTouch = swipeDelta = Vector2.zero;
            isDraging = false;
        }
    }
}
