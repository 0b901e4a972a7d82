using System;
using System.IO;
using PinAway.Animations;
using PinAway.GameState;
using PinAway.Health;
using UnityEngine;
using Xunit;

namespace PinAway.Tests
{
    public class GameStateTests
    {
        [Fact]
        public void ANewGameStateIsSavedAndLoadedBack()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;

            GameStateFactory.CreateNewGameState("slot");

            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Saves", "slot.save")));
            Assert.NotNull(GameStateFactory.LoadGameState("slot"));
        }

        [Fact]
        public void AMissingOrUnreadableSaveGivesNothingAndAnUnreadableOneIsLogged()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
            GameStateFactory.CreateNewGameState("broken");
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "Saves", "broken.save"), "not json");
            var log = new StringWriter();
            var error = Console.Error;
            Console.SetError(log);

            try
            {
                Assert.Null(GameStateFactory.LoadGameState("missing"));
                Assert.Equal("", log.ToString());
                Assert.Null(GameStateFactory.LoadGameState("broken"));
                Assert.Contains("Failed to load game state", log.ToString());
            }
            finally
            {
                Console.SetError(error);
            }
        }

        [Fact]
        public void AnimationTriggersAreHandedOnByName()
        {
            var dispatcher = new GameObject("Pin model").AddComponent<AnimatorEventDispatcher>();
            string triggered = null;
            dispatcher.OnAnimationTrigger += name => triggered = name;

            dispatcher.AnimationTrigger("Step");

            Assert.Equal("Step", triggered);
        }

        [Fact]
        public void HealthDiesOnceAtZeroHowEverMuchDamageFollows()
        {
            var health = new GameObject("Ball").AddComponent<HealthController>();
            var deaths = 0;
            health.OnDeath += () => deaths++;

            health.TakeDamage(99);
            Assert.Equal(0, deaths);
            health.TakeDamage(5);
            Assert.Equal(0, health.CurrentHealth);
            health.TakeDamage(1);

            Assert.Equal(1, deaths);
        }
    }
}
