// Stand-in for the Android native plug-in's games-service achievements: the game's achievements
// come from Resources/GooglePlayAchievements.json in the output; their steps and state are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public static Action<GooglePlayResult> ActionAchievementsLoaded;
    public static readonly List<string> Calls = new List<string>();

    private static readonly Lazy<List<GPAchievement>> mAchievements = new Lazy<List<GPAchievement>>(() =>
        JsonSerializer.Deserialize<List<GPAchievement>>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "GooglePlayAchievements.json")),
            new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } }));

    /// <summary>The id of the achievement with that name (key), or null.</summary>
    public static string GetAchievementId(string pName)
    {
        return mAchievements.Value.FirstOrDefault(i => i.name == pName)?.id;
    }

    public GPAchievement GetAchievement(string pId)
    {
        return mAchievements.Value.FirstOrDefault(i => i.id == pId);
    }

    public void LoadAchievements()
    {
        Print("load achievements");
        // Loads nothing and reports success at once; the plug-in fetches achievements from the
        // games service.
        ActionAchievementsLoaded?.Invoke(new GooglePlayResult(true, "Achievements loaded."));
    }

    public void UnlockAchievement(string pName)
    {
        Print("unlock " + pName);
        AddSteps(pName, int.MaxValue);
    }

    /// <summary>Unlocks the achievement when its steps reach the total.</summary>
    public void IncrementAchievement(string pName, int pSteps)
    {
        Print("increment " + pName + " " + pSteps);
        AddSteps(pName, pSteps);
    }

    public void ShowAchievementsUI()
    {
        // Only prints here; the plug-in opens the games service's achievements screen.
        Print("show achievements");
    }

    public void ResetAllAchievements()
    {
        Print("reset achievements");
        foreach (var lAchievement in mAchievements.Value)
        {
            lAchievement.currentSteps = 0;
            lAchievement.state = GPAchievementState.STATE_REVEALED;
        }
    }

    /// <summary>
    /// Steps live in memory for this run only, while the games service keeps them on its servers.
    /// </summary>
    private static void AddSteps(string pName, int pSteps)
    {
        var lAchievement = mAchievements.Value.FirstOrDefault(i => i.name == pName);
        if (lAchievement == null || pSteps <= 0)
        {
            return;
        }
        lAchievement.currentSteps += Math.Min(pSteps, lAchievement.totalSteps - lAchievement.currentSteps);
        if (lAchievement.currentSteps == lAchievement.totalSteps)
        {
            lAchievement.state = GPAchievementState.STATE_UNLOCKED;
        }
    }

    private static void Print(string pLine)
    {
        StandInLog.Print(Calls, "GooglePlay", pLine);
    }
}

public class GPAchievement
{
    public string id;
    public string name;
    public GPAchievementType type;
    public int totalSteps;
    public int currentSteps;
    public GPAchievementState state = GPAchievementState.STATE_REVEALED;
}

public class GooglePlayResult
{
    public GooglePlayResult(bool pSuccess, string pMessage)
    {
        isFailure = !pSuccess;
        message = pMessage;
    }

    public bool isFailure { get; }

    public string message { get; }
}
