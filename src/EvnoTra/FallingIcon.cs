/*
 * A pooled pop-up icon that shows a number, a sprite or both, fades them out with DOTween and
 * drifts upward while visible. SetAnimation restores full color and starts the fade, then Update
 * moves the object up each frame and deactivates it once a faded color hits zero alpha, which
 * frees it for IconsBurster to reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace EvnoTra
{
    public class FallingIcon : MonoBehaviour
    {
        public bool UseText;
        public Text NumberText;
        public bool UseImage;
        public Image ObjectImage;
        public Color FullColor;

        private SpriteRenderer spriteRenderer;

        void Update()
        {
            if (UseText)
            {
                if (NumberText.color.a == 0)
                {
                    gameObject.SetActive(false);
                }
            }

            if (UseImage)
            {
                if (ObjectImage.color.a == 0)
                {
                    gameObject.SetActive(false);
                }
            }

            if (gameObject.activeSelf)
            {
                // Rises 150 units per second whatever the frame rate, e.g. 3 units in a 0.02 s
                // frame.
                gameObject.transform.Translate(0f, 150f * Time.deltaTime, 0f);
            }

        }

        public void SetAnimation()
        {
            // Text fades over 1 s and the image over 3 s, so when both are used Update hides the
            // object once the text is gone.
            if (UseText)
            {
                NumberText.color = FullColor;
                NumberText.DOFade(0, 1);
            }

            if (UseImage)
            {
                ObjectImage.color = FullColor;
                ObjectImage.DOFade(0f, 3f);
            }
        }

        public void SetNumber(double value)
        {
            NumberText.text = NumberFormater.Currency(value, 2);
        }

        public void SetImage(Sprite image)
        {
            ObjectImage.sprite = image;
        }
    }
}
