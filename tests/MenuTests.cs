/*
 * Exercises the menu scenes through the Play helper. Each test loads a scene by build index, then
 * drives it by stepping the engine or by sending messages to the menu controller. It asserts on
 * the active scene, which objects exist, animator parameters and clip counts, which Play.Played
 * reads from the console output captured since the last Play.Load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests {

    [Fact]
    public void LogoShowsForThreeSecondsThenTheMainMenu() {
        Play.Load(0);
        Engine.Run(2.9f);
        Assert.Equal("Logo", SceneManager.GetActiveScene().name);
        // Together with the 2.9 seconds before, this reaches 3.1 seconds, so the switch to the
        // main menu has to happen between those two times.
        Engine.Run(0.2f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreditsAndBackClickAndTheRobotsTakeTheirPoses() {
        Play.Load(1);
        GameObject controller = GameObject.Find("Menu Controller");
        controller.SendMessage("ViewCredits");
        Assert.NotNull(GameObject.Find("Credits"));
        Assert.Null(GameObject.Find("Main Menu"));
        controller.SendMessage("ViewMainMenu");
        Assert.Null(GameObject.Find("Credits"));
        Assert.NotNull(GameObject.Find("Main Menu"));
        // One click for each of the two views; Load reset the captured output, so only these
        // count.
        Assert.Equal(2, Play.Played("UI Click"));

        string[] robots = { "Pushing", "Lay 1", "Lay 2", "Dance", "Strangled" };
        string[] poses = { "Pushing", "Lay1", "Lay2", "Dance", "Strangle" };
        for (int i = 0; i < robots.Length; i++) {
            // Assert.Single fails unless each robot's animator has exactly one parameter. Robot
            // names and parameter names differ, for example "Lay 1" against "Lay1".
            Assert.Equal(poses[i], Assert.Single(Play.Find<Animator>("Menu Robot " + robots[i]).parameters.Keys));
        }
    }

    [Fact]
    public void LoadingDotsRunOneAfterAnotherAndStartGameOpensTheGame() {
        Play.Load(1);
        var menu = Play.Find<MainMenuController>("Menu Controller");
        menu.loadingScreenObj.SetActive(true);
        var loading = menu.loadingScreenObj.GetComponent<LoadingScreenManager>();
        // Each dot takes two steps. After the first, currentAnim names the dot and only that dot
        // has Run, not the next. After eight steps the index wraps to 0.
        for (int dot = 0; dot < 4; dot++) {
            Engine.Step();
            Assert.Equal(dot, loading.currentAnim);
            Assert.True(loading.dotsArray[dot].parameters.ContainsKey("Run"));
            // For the last dot, dot < 3 is false, so index 4 is never read.
            Assert.False(dot < 3 && loading.dotsArray[dot + 1].parameters.ContainsKey("Run"));
            Engine.Step();
        }
        Assert.Equal(0, loading.currentAnim);

        menu.loadingScreenObj.SetActive(false);
        menu.gameObject.SendMessage("StartGame");
        Assert.True(menu.loadingScreenObj.activeSelf);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Play.Played("UI Click"));
    }
}
