/*
 * Checks that a new game, after a short wait, has one stadium, shows a $50.0 balance and 20/20
 * energy, and has not yet written PlayerData.json.
 */
using System.IO;
using Xunit;

namespace EvnoTra.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void NewGameStartsWithTheStartingBalanceAndTheFirstStadium()
        {
            Wait(0.3f);

            Assert.Equal(1, Asset<FactoryData>("Stadium0").FactoryCount);
            Assert.Contains("UIManager/BalanceText: \"$50.0\"", Show("UIManager"));
            Assert.Contains("UIManager/ResourceBText: \"20/20\"", Show("UIManager"));
            Assert.False(File.Exists(Path.Combine(SaveFolder, "PlayerData.json")));
        }
    }
}
