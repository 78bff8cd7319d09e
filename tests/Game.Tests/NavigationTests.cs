/*
 * Back first closes the open settings bar and stays on the Numbers page; only the next steps leave
 * it, first to the game menu and then to the main menu.
 */
using Xunit;

namespace Game.Tests
{
    public class NavigationTests : SceneTest
    {
        [Fact]
        public void BackClosesTheOpenSettingsBarBeforeLeavingThePage()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Numbers", "Numbers/Settings");
            Assert.True(Program.Find("Numbers/SettingsBar").activeSelf);

            Do("back", "1");
            Assert.Equal("Numbers", Page);
            Assert.False(Program.Find("Numbers/SettingsBar").activeSelf);

            Do("Numbers/Back");
            Assert.Equal("GameMenu", Page);
            Do("back");
            Assert.Equal("MainMenu", Page);
        }
    }
}
