using System.Linq;
using Xunit;
using static PinAway.Tests.Game;

namespace PinAway.Tests
{
    public class GameplayTests
    {
        [Fact]
        public void StartShowsTheLoadingScreenThenSetsUpTheGameWithTheEnemyData()
        {
            var lines = Play("press space", "wait 3", "click Start", "wait 1");

            Assert.Matches("loading screen, ball turned [1-9]", lines[3]);
            Assert.Contains("scene 1 | timeScale 1 | cursor hidden Locked", lines[4]);
            Assert.Contains("input Gameplay", lines[4]);
            Assert.Contains("health 100 slider 1.00", lines[4]);
            Assert.Contains("does not see the ball | open views: none | win panel hidden", lines[4]);
            Assert.DoesNotContain("loading screen", lines[4]);
        }

        [Fact]
        public void GameplayStartedBeforeTheMenuGoesBackToTheMenu()
        {
            var lines = PlayFrom(1, "wait 0.1");

            Assert.Contains("scene 1", lines[0]);
            Assert.Contains("scene 0", lines[1]);
        }

        [Fact]
        public void TheStickRollsTheBallNoFasterThanItsMoveSpeedWithItsSound()
        {
            var lines = Play(ToGameplay.Concat(new[] { "move -1 0", "wait 3", "wait 1", "move 0 0", "wait 7", "wait 0.1" }).ToArray());

            Assert.Contains("sounds: Rolling", lines[6]);
            Assert.InRange(BallX(lines[6]) - BallX(lines[7]), 2.5f, 3.1f);
            Assert.Equal(0, BallZ(lines[7]));
            Assert.Equal(BallX(lines[9]), BallX(lines[10]));
            Assert.DoesNotContain("Rolling", lines[10]);
        }

        [Fact]
        public void PinsWalkToPointsNearByAndTheirViewFollowsThem()
        {
            var lines = Play(ToGameplay.Concat(new[] { "wait 3", "wait 3", "wait 3" }).ToArray());

            var pins = lines.Skip(5).Select(PinShown).ToArray();
            Assert.Equal(3, pins.Distinct().Count());
            Assert.All(lines.Skip(5), line => Assert.Contains("does not see the ball", line));
        }

        [Fact]
        public void APatrollingPinPlaysItsWalkingSoundWhileItWalks()
        {
            var lines = Play(ToGameplay.Concat(Enumerable.Repeat("wait 0.5", 8)).ToArray()).Skip(4).ToArray();
            var walks = lines.Zip(lines.Skip(1), (before, after) => (PinShown(before) != PinShown(after), after.Contains("Pin walking")));

            Assert.Contains((true, true), walks);
            Assert.Contains((false, false), walks);
            Assert.Contains(lines, line => line.Contains("Pin walking, Pin hit"));
        }

        [Fact]
        public void AnObstacleHidesTheBallAndInSightItLosesHealthUntilItGetsAway()
        {
            var lines = Play(IntoSight.Concat(new[] { "wait 1", "move 0 1", "wait 4", "move 0 0", "wait 1", "wait 1" }).ToArray());
            var hidden = lines[8];
            var seen = lines[12];

            Assert.Contains("does not see the ball", hidden);
            Assert.InRange(-BallZ(hidden), 3, 6);
            Assert.Contains("sees the ball", seen);
            Assert.InRange(HealthShown(seen) - HealthShown(lines[13]), 9, 11);
            Assert.InRange(Number(lines[13], @"slider ([\d.]+)") - HealthShown(lines[13]) / 100, 0, 0.011f);
            Assert.Contains("does not see the ball", lines[17]);
            Assert.Equal(HealthShown(lines[17]), HealthShown(lines[18]));
        }

        [Fact]
        public void AtNoHealthTheDeathViewStopsTimeAndConfirmGoesBackToTheMenu()
        {
            var lines = Play(IntoSight.Concat(new[] { "wait 10", "press escape", "wait 0.1", "press escape", "wait 0.1", "press space", "wait 0.1" }).ToArray());

            Assert.Contains("timeScale 0", lines[13]);
            Assert.Contains("Death sound", lines[13]);
            Assert.Contains("health 0 slider 0.00", lines[13]);
            Assert.Contains("open views: Death", lines[13]);
            Assert.Contains("timeScale 0 | cursor hidden Locked", lines[17]);
            Assert.Contains("open views: Death |", lines[17]);
            Assert.Contains("scene 0 | timeScale 1", lines[19]);
        }

        [Fact]
        public void PauseStopsTimeAndTheHealthLossUntilEscapeOrResumeAndQuitGoesToTheMenu()
        {
            var lines = Play(IntoSight.Concat(new[]
            {
                "press escape", "wait 1", "press escape", "wait 0.5", "press escape", "wait 0.1", "click Resume", "press escape", "wait 0.1", "click Quit", "wait 0.1"
            }).ToArray());

            Assert.Contains("timeScale 0 | cursor shown None", lines[13]);
            Assert.Contains("open views: Pause", lines[14]);
            Assert.Equal(HealthShown(lines[13]), HealthShown(lines[14]));
            Assert.Contains("timeScale 1 | cursor hidden Locked", lines[15]);
            Assert.Contains("open views: none", lines[15]);
            Assert.Contains("open views: Pause", lines[18]);
            Assert.Contains("open views: none", lines[19]);
            Assert.Contains("scene 0 | timeScale 1", lines[23]);
        }

        [Fact]
        public void TheWinZoneShowsTheWinPanelThenTheMenuThreeSecondsOn()
        {
            var lines = Play(ToGameplay.Concat(new[] { "move 1 0", "wait 4", "wait 5" }).ToArray());

            Assert.Contains("timeScale 0", lines[6]);
            Assert.Contains("Win sound", lines[6]);
            Assert.Contains("win panel shown", lines[6]);
            Assert.Contains("scene 0 | timeScale 1", lines[7]);
        }

        [Fact]
        public void AGameStartedAgainAfterQuittingFromPausePlaysAsTheFirst()
        {
            var lines = Play(ToGameplay.Concat(new[] { "press escape", "wait 0.1", "click Quit", "wait 0.1" }).Concat(ToGameplay)
                .Concat(new[] { "move 1 0", "wait 1" }).ToArray());

            Assert.Contains("scene 0 | timeScale 1", lines[8]);
            Assert.Matches("loading screen, ball turned [1-9]", lines[11]);
            Assert.Contains("scene 1 | timeScale 1 | cursor hidden Locked", lines[12]);
            Assert.InRange(BallX(lines[14]), 1, 2);
            Assert.DoesNotContain("TextMeshProUGUI", Log);
        }
    }
}
