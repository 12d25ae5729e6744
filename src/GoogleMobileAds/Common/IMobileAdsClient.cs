namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A platform-specific bridge for global SDK settings: initialization, audio volume, muting and
    /// pausing on background.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Takes the app ID. It is called before the other client methods are used.
        /// </summary>
        void Initialize(string appId);

        /// <Summary>
        /// Controls all the SDK's audio volume.
        /// example:
        /// volume = .5 (reduce audio volumne by half)
        /// volume = 0.75 (3/4ths volume)
        /// volume = 1.0 (full volume is the default)
        /// <Summary>
        void SetApplicationVolume(float volume);

        /// <Summary>
        /// Indicates if the app is or is not muted.
        /// use this method to set when all audio is muted e.g. app is
        /// playing with the sound turned off
        /// <Summary>
        void SetApplicationMuted(bool muted);

        /// <Summary>
        // Currently iOS only: 
        // (Not supported on Unity yet)
        // To AVoid app store rejection, switch your video/audio off 
        // when the app goes to the background OR  turn on app mute
        // when video sound is on and "in use"
        // <Summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
