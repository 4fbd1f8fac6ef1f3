using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example host afresh (no live objects, empty prefs, Menu) and drives it with
// the commands a player types; the jobs are those of ../shared/JOBS.md.
public class JobTests
{
    public JobTests()
    {
        StartWith();
    }

    private static void StartWith(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Program.Start("Menu");
    }

    private static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    private static string Text(string name) => Program.Get(name).GetComponent<TextMeshProUGUI>().text;
    private static bool Shown(string name) => Program.Get(name).activeSelf;
    private static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void Job1_MissionChargesItsFuelAndLoadsTheLevel()
    {
        Assert.Equal("500", Text("Fuel"));
        Run("click Fuel Mission2");
        Assert.Equal("Marhaleh2", Scene);
        Assert.Equal(450, PlayerPrefs.GetInt("Benzin", 0));
        Program.Start("Menu");
        Run("click Fuel Mission5");
        Assert.Equal("Marhaleh5", Scene);
        Assert.Equal(420, PlayerPrefs.GetInt("Benzin", 0));
    }
}
