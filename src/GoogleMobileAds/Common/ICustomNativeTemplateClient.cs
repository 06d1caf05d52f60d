namespace GoogleMobileAds.Common
{
  using System.Collections.Generic;
  using GoogleMobileAds.Api;

  /// <summary>
  /// Platform-side access to one loaded custom native template ad. Asset keys come from
  /// GetAvailableAssetNames, and GetText returns null for an unknown key. Clicks and impressions
  /// are reported to the Google Mobile Ads SDK through PerformClick and RecordImpression.
  /// </summary>
  public interface ICustomNativeTemplateClient
  {
    /// <summary>
    /// Returns the Id of the corresponding custom native template.
    /// </summary>
    /// <returns>The template identifier.</returns>
    string GetTemplateId();

    /// <summary>
    /// Returns the sharable image File as an encoded byte[].
    /// </summary>
    /// <returns>An encoded image represented as a byte[].</returns>
    /// <param name="key">Identifier for the image asset.</param>
    byte[] GetImageByteArray(string key);

    /// <summary>
    /// Returns a list of available asset ids.
    /// </summary>
    /// <returns>The list of asset ids.</returns>
    List<string> GetAvailableAssetNames();

    /// <summary>
    /// Returns the string value of the asset for the specified asset id, or
    /// null if an asset doesn't exist for the specified id.
    /// </summary>
    /// <returns>The asset value for the given asset identifier.</returns>
    /// <param name="key">The key for the corresponding asset.</param>
    string GetText(string key);

    /// <summary>
    /// Handles clicks on a custom native ad.
    /// </summary>
    /// <param name="assetName">The corresponding click-triggering asset.</param>
    void PerformClick(string assetName);

    /// <summary>
    /// Notifies the Google Mobile Ads SDK to record an impression based on
    /// the loaded custom native ad.
    /// </summary>
    void RecordImpression();
  }
}
