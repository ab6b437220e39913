using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does: a fresh scene over a temp save folder. Acts are the
/// components' public methods; frames run on game time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        Scene.Load();
    }

    protected static T Get<T>() where T : MonoBehaviour { return Scene.Get<T>(); }

    protected Homebase homebase { get { return Get<Homebase>(); } }
    protected UIManager uiManager { get { return Get<UIManager>(); } }
    protected Planets planets { get { return Get<Planets>(); } }
    protected SaveLoad saveLoad { get { return Get<SaveLoad>(); } }

    /// <summary>Runs frames of the given length, as the host's loop does.</summary>
    protected static void Run(float seconds, float frame = 0.1f)
    {
        for (float t = 0; t < seconds; t += frame) PlayerLoop.Frame(frame);
    }

    /// <summary>Quits and starts again over the same save folder.</summary>
    protected void Restart()
    {
        PlayerLoop.SendApplicationQuit();
        Scene.Load();
    }

    /// <summary>Rewrites the main save file while the game is closed.</summary>
    protected void EditSave(Action<SaveLoad.PlayerData> edit)
    {
        string file = saveFolder + "/playerInfo.dat";
        var formatter = new BinaryFormatter();
        SaveLoad.PlayerData data;
        using (var stream = File.OpenRead(file)) data = (SaveLoad.PlayerData)formatter.Deserialize(stream);
        edit(data);
        using (var stream = File.Create(file)) formatter.Serialize(stream, data);
    }

    protected void AcceptConsent()
    {
        homebase.GDPRCheckBoxClick();
        homebase.GDPRAccept();
    }

    /// <summary>Taps a planet that is not bought yet: it is bought when the cash covers its price.</summary>
    protected void Buy(int planet)
    {
        Select(planet, s => s.PlanetSelectIntFunction());
        uiManager.PlanetPanelOpen();
    }

    protected static void Research(params int[] projects)
    {
        foreach (int project in projects)
        {
            Select(project, s => s.ProjectSelectIntFunction());
            Get<Projects>().ProjectUnlock();
        }
    }

    protected static void Select(int number, Action<IntSelect> function)
    {
        Get<IntSelect>().numberSelect = number;
        function(Get<IntSelect>());
    }

    public void Dispose()
    {
        Assert.Empty(PlayerLoop.Errors);
        Directory.Delete(saveFolder, true);
    }
}
