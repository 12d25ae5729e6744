/*
 * Each Play method plays its one inspector-assigned clip through the shared Source with
 * PlayOneShot, so sounds overlap rather than cut each other off.
 */
using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Plays each game sound once through one AudioSource.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        /// <summary>
        /// Every Play method uses this source, so it must be assigned before any sound plays.
        /// </summary>
        public AudioSource Source;

        public AudioClip CollectClip;
        public AudioClip UpgradeClip;
        public AudioClip CoinClip;
        public AudioClip ClickClip;
        public AudioClip BadClip;
        public AudioClip UnlockWorkClip;
        public AudioClip BuyClip;
        public AudioClip NextWorkClip;
        public AudioClip OpenChestClip;

        public void PlayCollect()
        {
            Source.PlayOneShot(CollectClip);
        }

        public void PlayUpgrade()
        {
            Source.PlayOneShot(UpgradeClip);
        }

        public void PlayCoin()
        {
            Source.PlayOneShot(CoinClip);
        }

        public void PlayClick()
        {
            Source.PlayOneShot(ClickClip);
        }

        public void PlayBad()
        {
            Source.PlayOneShot(BadClip);
        }

        public void PlayUnlockWork()
        {
            Source.PlayOneShot(UnlockWorkClip);
        }

        public void PlayBuy()
        {
            Source.PlayOneShot(BuyClip);
        }

        public void PlayNextWork()
        {
            Source.PlayOneShot(NextWorkClip);
        }

        public void PlayOpenChest()
        {
            Source.PlayOneShot(OpenChestClip);
        }
    }
}
