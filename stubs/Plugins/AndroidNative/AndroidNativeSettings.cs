// Stand-in for the Android native plug-in's settings asset, read from the game's file
// Resources/AndroidNativeSettings.json in the output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public class AndroidNativeSettings
{
    private static readonly Lazy<AndroidNativeSettings> mInstance = new Lazy<AndroidNativeSettings>(() =>
        JsonSerializer.Deserialize<AndroidNativeSettings>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "AndroidNativeSettings.json")),
            new JsonSerializerOptions { IncludeFields = true }));

    public string GameThriveAppID;
    public string GooglePlayServiceAppID;
    public List<string> InAppProducts = new List<string>();
    /// <summary>The price tier of the product at the same index.</summary>
    public List<int> InAppProductsTier = new List<int>();

    public static AndroidNativeSettings Instance => mInstance.Value;
}
