using Xunit;
using static PinAway.Tests.Game;

namespace PinAway.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartRegistersTheAudioServiceAndPlaysTheMusicLooping()
        {
            var lines = Play("wait 0.1");

            Assert.Contains("scene 0", lines[0]);
            Assert.Contains("sounds: AudioSource [Music] (loop) |", lines[1]);
        }

        [Fact]
        public void ConfirmFadesTheSpaceBarAwayAndTheButtonsInWhileTheBallsSwing()
        {
            var lines = Play("wait 1", "wait 1", "press space", "wait 0.5", "wait 2");

            Assert.Contains("balls at x 12", lines[1]);
            Assert.Contains("balls at x 300", lines[2]);
            Assert.Contains("buttons: Start hidden/hidden, Credits 0.00/0.00, Quit hidden/hidden", lines[3]);
            Assert.Matches(@"space bar 0\.[1-9]\d, footer 0\.[1-9]\d", lines[4]);
            Assert.Contains("space bar hidden, footer hidden", lines[5]);
            Assert.Contains("buttons: Start 1.00/1.00, Credits 1.00/1.00, Quit 1.00/1.00", lines[5]);
        }

        [Fact]
        public void CreditsOpenAndTheBackButtonClosesThem()
        {
            var lines = Play("click Credits", "click Back");

            Assert.Contains("credits open", lines[1]);
            Assert.Contains("credits closed", lines[2]);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            var lines = Play("press space", "wait 3", "click Quit", "wait 1");

            Assert.Equal(4, lines.Length);
        }

        [Fact]
        public void ButtonsPlayTheirClipsFromSourcesThatEndWithTheClip()
        {
            var lines = Play("press space", "wait 3", "hover Start", "wait 0.3", "click Credits", "wait 0.4", "hover Back");

            Assert.Contains("AudioSource [Hover]", lines[3]);
            Assert.DoesNotContain("AudioSource [Hover]", lines[4]);
            Assert.Contains("AudioSource [Click]", lines[5]);
            Assert.DoesNotContain("AudioSource [Click]", lines[6]);
            Assert.Contains("sounds: AudioSource [Music] (loop) |", lines[7]);
        }
    }
}
