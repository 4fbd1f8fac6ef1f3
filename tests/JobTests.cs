/*
 * Drives the example host in-process through Program.Start and Program.Run, then checks labels,
 * visibility, scene names, spins, positions and saved prefs. Live objects, prefs and billing
 * events are static, so the tests run one at a time. The last test runs the built program twice as
 * a separate process, checking that prefs saved to its file survive a restart.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using MyketPlugin;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example host afresh (no live objects, empty prefs, Menu) and drives it with
// the commands a player types; the jobs are those of ../shared/JOBS.md.
public class JobTests
{
    /// <summary>
    /// Listed in the garage's index order: 0 is Garage405 and 6 is GarageSantafe. Job6 relies on
    /// this order.
    /// </summary>
    private static readonly string[] GarageCars =
        { "Garage405", "GaragePars", "GarageSamand", "GarageDena", "GaragePatrol", "GarageOtagh70", "GarageSantafe" };

    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins from this fresh Menu.
    /// </summary>
    public JobTests()
    {
        StartWith();
    }

    /// <summary>A fresh start in Menu with these prefs saved, as after earlier play.</summary>
    private static void StartWith(params (string key, int value)[] saved)
    {
        // DeleteAll also rewrites the prefs file, so nothing leaks from earlier tests or runs. The
        // values set next stay in memory only, which is where Program.Start reads them.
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
    private static float Spin(string name) => Program.Get(name).GetComponent<Rigidbody2D>().angularVelocity;
    private static string Position(string name) => Program.Get(name).transform.position.ToString();
    private static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Returns -1 for an absent key, which tells an unset pref apart from one saved as 0.
    /// </summary>
    private static int Saved(string key) => PlayerPrefs.GetInt(key, -1);

    [Fact]
    public void Job1_MissionChargesItsFuelAndLoadsTheLevel()
    {
        Assert.Equal("500", Text("Fuel"));
        Run("click Fuel Mission2");
        Assert.Equal("Marhaleh2", Scene);
        Assert.Equal(450, Saved("Benzin"));
        // Program.Start keeps prefs, so the second mission is charged from 450, leaving 420 after
        // Mission5.
        Program.Start("Menu");
        Run("click Fuel Mission5");
        Assert.Equal("Marhaleh5", Scene);
        Assert.Equal(420, Saved("Benzin"));
    }

    [Fact]
    public void Job1_Mission1HasNoRefusalAndRaisesFuelTo10()
    {
        // With only 5 fuel, the first Mission1 click stays in Menu and raises fuel to 10. The
        // second click loads the level and still leaves 10.
        StartWith(("Benzin", 5));
        Run("click Fuel Mission1");
        Assert.Equal("Menu", Scene);
        Assert.False(Shown("BenzinPanel"));
        Assert.Equal("10", Text("Fuel"));
        Run("click Fuel Mission1");
        Assert.Equal("Marhaleh1", Scene);
        Assert.Equal(10, Saved("Benzin"));
    }

    [Fact]
    public void Job1_LateMissionsAreGatedButNotCharged()
    {
        // With 100 fuel, Mission9 shows the panel and stays in Menu, while Mission8 loads and
        // leaves the fuel untouched.
        StartWith(("Benzin", 100));
        Run("click Fuel Mission9");
        Assert.True(Shown("BenzinPanel"));
        Assert.Equal("Menu", Scene);
        Run("click Fuel Mission8");
        Assert.Equal("Marhaleh8", Scene);
        Assert.Equal(100, Saved("Benzin"));
    }

    [Fact]
    public void Job2_FinishPaysTheLevelsRewardThenWinScene()
    {
        // Fresh coins are 1000 (see Job4). Level 1 pays 100, giving 1100, and Marhaleh10 then adds
        // 15000, giving 16100.
        Run("click Fuel Mission1", "hit Car Finish");
        Assert.Equal("WinScene", Scene);
        Assert.Equal(1100, Saved("Money"));
        Program.Start("Marhaleh10");
        Run("hit Car Finish");
        Assert.Equal(16100, Saved("Money"));
    }

    [Fact]
    public void Job3_CarsBoughtWithCoinsOrPoolPanelWhenShort()
    {
        // Buying Pars and Santafe from 20000 leaves 5000. That is too little for Dena, so
        // PoolPanel shows, the money stays and DenaB1 stays hidden.
        StartWith(("Money", 20000));
        Run("click Coins KharidPars", "click Coins SantafePatrol");
        Assert.Equal("5000", Text("Coins"));
        Assert.Equal((1, 1), (Saved("CAR4"), Saved("CAR7")));
        Assert.True(Shown("ParsB1") && Shown("SantafeB1"));
        Assert.False(Shown("PoolPanel"));
        Run("click Coins KharidDena");
        Assert.True(Shown("PoolPanel"));
        Assert.Equal(5000, Saved("Money"));
        Assert.False(Shown("DenaB1"));
    }

    [Fact]
    public void Job4_HundredCoinsBuyThousandFuelOrNothingWhenShort()
    {
        // Defaults of 1000 coins and 500 fuel become 900 and 1500. With 99 coins nothing changes,
        // and unlike a short car purchase, PoolPanel stays hidden.
        Run("click Coins KharidBenzin");
        Assert.Equal(("900", "1500"), (Text("Coins"), Text("Fuel")));
        StartWith(("Money", 99));
        Run("click Coins KharidBenzin");
        Assert.Equal(("99", "500"), (Text("Coins"), Text("Fuel")));
        Assert.False(Shown("PoolPanel"));
    }

    [Fact]
    public void Job5_MarkersShowTheirFlagAndHideB1AtZero()
    {
        // CAR5 and CAR3 set the Patrol and Otagh labels. Dena's flag is unset, reads 0, and so its
        // B1 object stays hidden.
        StartWith(("CAR5", 1), ("CAR3", 3));
        Assert.Equal(("1", "3", "0"), (Text("Patrol"), Text("Otagh"), Text("Dena")));
        Assert.True(Shown("PatrolB1") && Shown("OtaghB1"));
        Assert.False(Shown("DenaB1"));
        Run("click Patrol RemoveCA");
        Assert.False(Shown("PatrolB1"));
    }

    [Fact]
    public void Job6_GarageStepsAndShowsExactlyOneCar()
    {
        Assert.Equal(new[] { "Garage405" }, GarageCars.Where(Shown));
        Assert.False(Shown("PrevButton"));
        Run("click Garage AddCA");
        Assert.Equal(new[] { "GaragePars" }, GarageCars.Where(Shown));
        Assert.True(Shown("PrevButton") && Shown("NextButton"));
        StartWith(("CARANALIZOR", 6));
        Assert.Equal(new[] { "GarageSantafe" }, GarageCars.Where(Shown));
        Assert.False(Shown("NextButton"));
        Run("click Garage RemoveCA");
        Assert.Equal(new[] { "GarageOtagh70" }, GarageCars.Where(Shown));
        Assert.Equal(5, Saved("CARANALIZOR"));
    }

    [Fact]
    public void Job7_PedalsTurnTheirTireAndTiltTheCar()
    {
        // Spins accumulate, so the second touch adds to the first. The gas pedal gives the front
        // tire 240 and the car -180. The back pedal then gives the back tire -240 and the car
        // +180, bringing it back to 0.
        Program.Start("Marhaleh1");
        Run("touch 1770 150");
        Assert.Equal((240f, 0f, -180f), (Spin("FrontTire"), Spin("BackTire"), Spin("Car")));
        Run("touch 150 150");
        Assert.Equal((240f, -240f, 0f), (Spin("FrontTire"), Spin("BackTire"), Spin("Car")));
    }

    [Fact]
    public void Job8_CameraAndBackgroundFollowTheCar()
    {
        Program.Start("Marhaleh3");
        // The camera tracks the car but keeps z = -10. The background follows x first, then y as
        // well once the car rises to 5.
        Run("move Car 10 0", "move Car 25 0");
        Assert.Equal("(25, 0, -10)", Position("Main Camera"));
        Assert.Equal("(25, 0, 0)", Position("Background"));
        Run("move Car 30 5", "move Car 40 5");
        Assert.Equal("(40, 5, 0)", Position("Background"));
    }

    [Fact]
    public void Job9_PassingAMarkerCountsDownAndRemovesIt()
    {
        Program.Start("Marhaleh1");
        // Two markers bring the distance from 3 to 1 and are destroyed. Passing Ground changes
        // nothing.
        Run("pass Car Marker1", "pass Car Marker2");
        Assert.Equal("1", Text("Distance"));
        Assert.DoesNotContain(GameObject.live, g => g.name == "Marker1" || g.name == "Marker2");
        Run("pass Car Ground");
        Assert.Equal("1", Text("Distance"));
    }

    [Fact]
    public void Job10_HittingTheGroundLoses()
    {
        Program.Start("Marhaleh1");
        // Hitting anything but Ground keeps the level running.
        Run("hit Car Marker1");
        Assert.Equal("Marhaleh1", Scene);
        Run("hit Car Ground");
        Assert.Equal("LoseScene", Scene);
    }

    [Fact]
    public void Job11_RestartLoadsTheSameLevelAfresh()
    {
        // Restart reloads Marhaleh2, so the distance returns to 3 and Marker1 is rebuilt.
        Run("click Fuel Mission2", "pass Car Marker1", "click Restart OnButtonClick");
        Assert.Equal("Marhaleh2", Scene);
        Assert.Equal("3", Text("Distance"));
        Assert.Contains(GameObject.live, g => g.name == "Marker1");
    }

    [Fact]
    public void Job12_SceneButtonsGoBackToMenu()
    {
        Program.Start("LoseScene");
        Run("click BackToMenu ChangeScene");
        Assert.Equal("Menu", Scene);
        // Continue is centred at (960, 540) and is 1920 by 1080, covering 0 to 1920 by 0 to 1080.
        // So (2000, 1200) misses it and (100, 100) hits it.
        Program.Start("WinScene");
        Run("touch 2000 1200");
        Assert.Equal("WinScene", Scene);
        Run("touch 100 100");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Job13_TouchInsideTheCloseAreaHidesBenzinPanel()
    {
        // The close area covers 1350 to 1450 by 750 to 850. So (1300, 800) misses it, (1440, 760)
        // hits it, and Mission2 is refused at 40 fuel without any charge.
        StartWith(("Benzin", 40));
        Run("click Fuel Mission2");
        Assert.True(Shown("BenzinPanel"));
        Assert.Equal("40", Text("Fuel"));
        Run("touch 1300 800");
        Assert.True(Shown("BenzinPanel"));
        Run("touch 1440 760");
        Assert.False(Shown("BenzinPanel"));
    }

    [Fact]
    public void Job14_ButtonMovesItsObject()
    {
        Run("click ToGarage OnButtonClick");
        Assert.Equal("(20, 0, -10)", Position("Main Camera"));
    }

    [Fact]
    public void Job15_MusicPlaysAcrossLoadsAndStops()
    {
        // The reference is taken before the load. Assert.Same then proves the same Music object
        // outlived the load.
        var music = Program.Get("Music").GetComponent<AudioSource>();
        Run("click Music PlayMusic", "click Fuel Mission1");
        Assert.Equal("Marhaleh1", Scene);
        Assert.Same(music.gameObject, Program.Get("Music"));
        Assert.True(music.isPlaying);
        Run("click Music StopMusic");
        Assert.False(music.isPlaying);
    }

    /// <summary>
    /// Reads a private static product id of MyketIABManager by reflection, so the tests use the
    /// shop's own ids.
    /// </summary>
    private static string Product(string name) =>
        (string)typeof(MyketIABManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    [Fact]
    public void Job16_UnpaidPurchaseReloadsTheSceneAndGrantsNothing()
    {
        var shop = Program.Get("Shop");
        Run("click Shop BuyLandcruser");
        // A new Shop object shows that Menu was reloaded after the failed purchase.
        Assert.NotSame(shop, Program.Get("Shop"));
        Assert.Equal("Menu", Scene);
        Assert.Equal((-1, -1), (Saved("CAR3"), Saved("CAR7")));
    }

    [Fact]
    public void Job16_PaidPurchaseRaisesTheCarsFlagAndIsConsumed()
    {
        // The handler is removed after the purchases, so the static event does not keep it for
        // later tests.
        var consumed = new List<string>();
        void OnConsumed(MyketPurchase purchase) => consumed.Add(purchase.ProductId);
        IABEventManager.consumePurchaseSucceededEvent += OnConsumed;
        // MarkPaid lets only the next purchase of each product succeed.
        MyketIAB.MarkPaid(Product("LANDCRUSER"));
        MyketIAB.MarkPaid(Product("SANTAFE"));
        Run("click Shop BuyLandcruser", "click Shop BuySantafe");
        IABEventManager.consumePurchaseSucceededEvent -= OnConsumed;
        Assert.Equal((1, 1), (Saved("CAR3"), Saved("CAR7")));
        Assert.True(Shown("OtaghB1") && Shown("SantafeB1"));
        Assert.Equal(new[] { Product("LANDCRUSER"), Product("SANTAFE") }, consumed);
    }

    [Fact]
    public void Job17_DropdownSampleShowsBothValuesOrAnError()
    {
        Run("click Dropdown OnButtonClick");
        Assert.Equal("Error: Please make a selection", Text("Dropdown"));
        Run("pick DropdownWithPlaceholder 2", "click Dropdown OnButtonClick");
        Assert.Equal("Selected values:\n0 - 2", Text("Dropdown"));
    }

    [Fact]
    public void RestartOfTheProgramShowsSavedCoinsFuelAndCars()
    {
        // The temporary directory is the child's working directory, so its PlayerPrefs.txt is
        // written apart from the tests' own file.
        var directory = Directory.CreateTempSubdirectory().FullName;
        string Start(string input)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"")
                { WorkingDirectory = directory, RedirectStandardInput = true, RedirectStandardOutput = true };
            using var process = Process.Start(start);
            process.StandardInput.Write(input);
            // Closing standard input ends the child's ReadLine loop, so it exits.
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
        // Plays Mission3, finishes, touches to leave WinScene, then does the same with Mission2
        // and buys Pars. The second run gets empty input and only prints Menu's starting state.
        Start("click Fuel Mission3\nhit Car Finish\ntouch 1 1\nclick Fuel Mission2\nhit Car Finish\ntouch 1 1\nclick Coins KharidPars\n");
        var output = Start("");
        // Deleted before the asserts, so the directory is removed even when an assertion fails.
        Directory.Delete(directory, true);
        Assert.Contains("Coins: text \"1000\"", output);
        Assert.Contains("Fuel: text \"380\"", output);
        Assert.Contains("Pars: text \"1\"", output);
        // "ParsB1: at" with no "inactive" after the name means ParsB1 is shown at start.
        Assert.Contains("ParsB1: at", output);
    }
}
