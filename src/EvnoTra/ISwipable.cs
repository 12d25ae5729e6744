/*
 * Contract for objects that respond to swipes in four directions.
 */
using UnityEngine;

namespace EvnoTra
{
    public interface ISwipable
    {
        void SwipeLeft();
        void SwipeRight();
        void SwipeDown();
        void SwipeUp();
    }

}
