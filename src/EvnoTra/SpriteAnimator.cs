/*
 * Plays a frame animation by switching on one GameObject from AnimationImages at a time while
 * Running is set, advancing every AnimationSpeed × TimerMultiplier seconds; it loops forever or
 * stops after CycleLoops full passes and can then hide itself.
 */
using UnityEngine;
using DG.Tweening;

namespace EvnoTra 
{
    public class SpriteAnimator : MonoBehaviour
    {
        public bool Running;

        [HideInInspector]
        public float TimerMultiplier = 1;

        public bool InfiniteLoop;

        public bool DissapearAfterFinition = false;


        public float AnimationSpeed;

        public GameObject[] AnimationImages;

        public int CycleLoops;


        private float timer;

        private int activeImage;

        private int loops;

        private void Update()
        {
            if (Running)
            {
                timer += Time.deltaTime;

                // The timer is zeroed rather than reduced, so leftover time is dropped and at most
                // one frame advances per Update.
                if (timer > AnimationSpeed * TimerMultiplier)
                {
                    timer = 0;

                    NextImage();
                }
            }
        }

        private void NextImage()
        {
            AnimationImages[activeImage].SetActive(false);

            activeImage++;

            if(activeImage >= AnimationImages.Length)
            {
                activeImage = 0;
                loops += 1;
            }

            AnimationImages[activeImage].SetActive(true);


            // Example: three images and CycleLoops 2 stop on image 0 after the second wrap, six
            // steps in; loops is cleared so a restart plays the same count.
            if(InfiniteLoop == false)
            {
                if(loops >= CycleLoops)
                {

                    Running = false;
                    loops = 0;

                    if(DissapearAfterFinition)
                        gameObject.SetActive(false);
                }
            }
        }
    }
}
