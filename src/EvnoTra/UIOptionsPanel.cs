/*
 * Options panel that sets the global audio volume and toggles music on and off, keeping
 * GameManager's stored values, the ToggleON indicator and MusicSource's mute in step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra
{
    public class UIOptionsPanel : MonoBehaviour
    {

        public Slider AudioSlider;

        public AudioListener Listener;
        public AudioSource MusicSource;

        public GameObject ToggleON;

        private void Awake()
        {
            ToggleON.SetActive(!GameManager.MusicOff);
            MusicSource.mute = GameManager.MusicOff;
        }

        public void ExitGame()
        {
            Application.Quit();
        }

        public void SetAudioLvl()
        {
            // AudioListener.volume is static and scales all audio; the same value is stored in
            // GameManager.AudioVolume.
            GameManager.AudioVolume = AudioListener.volume = AudioSlider.value;
        }


        public void SetMusic()
        {

            // Each branch flips MusicOff, and ToggleON shows while music plays.
            if (GameManager.MusicOff == true)
            {
                GameManager.MusicOff = false;
                ToggleON.SetActive(!GameManager.MusicOff);
                MusicSource.mute = GameManager.MusicOff;
            }
            else
            {
                GameManager.MusicOff = true;
                ToggleON.SetActive(!GameManager.MusicOff);
                MusicSource.mute = GameManager.MusicOff;
            }



        }

    }
}
