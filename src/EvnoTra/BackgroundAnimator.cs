/*
 * Cycles through AnimationImages, hiding the current image and showing the next one each time more
 * than AnimationSpeed seconds pass, and wraps to the first image after the last.
 */
using UnityEngine;

namespace EvnoTra
{
    public class BackgroundAnimator : MonoBehaviour
    {
        //samo animacija fona u glavnom meniju

        public float AnimationSpeed;
        public GameObject[] AnimationImages;

        private float timer = 0;
        private int activeImage = 0;

        void Update()
        {
            timer += Time.deltaTime;
            if (timer > AnimationSpeed)
            {
                // Resetting to 0 drops the overshoot, so each step lasts slightly longer than
                // AnimationSpeed.
                timer = 0;
                NextImage();
            }
                
        }

        void NextImage()
        {
            Debug.Log(activeImage);
            AnimationImages[activeImage].SetActive(false);

            activeImage++;
            if (activeImage >= AnimationImages.Length)
            {
                activeImage = 0;
            }
            AnimationImages[activeImage].SetActive(true);
        }
    }
}
