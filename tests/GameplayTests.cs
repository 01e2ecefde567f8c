/*
 * Drives the gameplay screen's task script and checks what it does to the player's
 * MechanicController, the GameManager and saved Preferences. The constructor opens the "Gameplay"
 * screen and takes the controller from LevelManager's PlayerMain. Each test then calls the script
 * and asserts on tools, audio, particles, animator flags and level progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : Fresh
{
    readonly PlayerTaskPerformScript model;
    readonly MechanicController mechanic;

    public GameplayTests()
    {
        // The cast throws if the opened screen is not a PlayerTaskPerformScript, so a wrong screen
        // fails every test at construction.
        model = (PlayerTaskPerformScript)Screens.Open("Gameplay");
        mechanic = LevelManager.Instance.PlayerMain.GetComponent<MechanicController>();
    }

    [Fact]
    public void ToolsAreShownOneAtATimeAndPutAway()
    {
        // Tool numbers are one-based: 2 shows only the middle one of the three tools, giving
        // false, true, false.
        model.ActiveTools(2);
        Assert.Equal(new[] { false, true, false }, mechanic.playerTools.Select(tool => tool.activeSelf));
        // The assertion follows the call directly, with no frames advanced, so the current tool is
        // recorded at once.
        model.SelectDelayedTool(3);
        Assert.Equal(3, GameManager.Instance.currentTool);
        model.CloseTools();
        Assert.All(mechanic.playerTools, tool => Assert.False(tool.activeSelf));
        Assert.Equal(0, GameManager.Instance.currentTool);
    }

    [Fact]
    public void ASoundPlaysByItsNameAndNoOtherDoes()
    {
        model.playAudio("Bell");
        Assert.False(mechanic.audioSource.isPlaying);
        // An unknown name leaves the source silent and is reported through the captured Log.
        Assert.Contains("No sound named Bell", Log);
        model.playAudio("Drill");
        Assert.True(mechanic.audioSource.isPlaying);
        Assert.Equal("Drill", mechanic.audioSource.clip.name);
    }

    [Fact]
    public void ParticlesPlayAndStopAndAnActionStops()
    {
        model.ParticlesPlay();
        Assert.True(mechanic.particles.isPlaying);
        model.ParticlesStop();
        Assert.False(mechanic.particles.isPlaying);
        // The flag is raised first so that clearing it by name in StopTask can be observed.
        mechanic.animator.SetBool("Hammering", true);
        model.StopTask("Hammering");
        Assert.False(mechanic.animator.GetBool("Hammering"));
    }

    [Fact]
    public void ALevelCompletesOnceItsTasksAreDone()
    {
        LevelManager level = LevelManager.Instance;
        // Three successes and one failure leave the objective count at 2 with the level still
        // open; one more success completes it.
        model.PerformTask(true);
        model.PerformTask(true);
        model.PerformTask(false);
        model.PerformTask(true);
        Assert.Equal(2, GameManager.Instance.Objectives);
        Assert.False(level.LevelComplete.activeSelf);
        Assert.Equal(1, Preferences.Instance.Level);

        model.PerformTask(true);
        Assert.Equal("Complete", GameManager.Instance.GameStatus);
        Assert.True(level.LevelComplete.activeSelf);
        Assert.Equal(2, Preferences.Instance.Level);

        // At level 10, completing again leaves the saved level at 10 rather than raising it to 11.
        Preferences.Instance.Level = 10;                // every level bought
        model.PerformTask(true);
        Assert.Equal(10, Preferences.Instance.Level);
    }
}
