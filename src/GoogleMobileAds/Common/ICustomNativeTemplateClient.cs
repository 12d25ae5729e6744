using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the identifier for the Custom native template ad matching the 
        /// client object holding the custom native template ad
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image as byte[], for key "key".
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available asset names.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Get the value for a particular key.
        /// </summary>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Reports a click on the named asset to the ad client.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Reports that the ad was shown. This is separate from PerformClick.
        /// </summary>
        void RecordImpression();
    }
}
