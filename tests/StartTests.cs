/*
 * Drives one full round through the static Game entry points and checks that it emits jump and
 * death sounds, then returns both controllers to the main menu.
 */
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void ARoundFromPlayToGameOverBringsTheMainMenuBack()
    {
        Game.StartMenu();
        Assert.Contains(Game.Show(), line => line.StartsWith("Play ("));

        // Joining both outputs lets the sound checks pass whichever call prints each line.
        string round = Game.Play() + Game.Run("wait 6");

        Assert.Contains("[sound] Jump", round);
        Assert.Contains("[sound] Death", round);
        Assert.Equal(GameController.EState.Menu, GameController.State);
        Assert.Equal(GUIController.EState.Main, GUIController.State);
        Assert.Contains(Game.Show(), line => line.StartsWith("Play ("));
    }
}
