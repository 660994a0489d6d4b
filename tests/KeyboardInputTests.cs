using Quantum;
using Player;
using Tests.Support;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests
{
    public class KeyboardInputTests
    {
        private static StellarInputSystem InputSystem => StellarManager.Instance.InputSystem;

        private static Quantum.Input Player1Input() => QuantumInput.Of(QuantumRunner.Default.Game.Frames.Verified, 0);

        /// <summary>From the main menu, the game's local simulation, with the match's input mode (as SimulationManager sets
        /// it once the match has loaded) and the given keys held from the start.</summary>
        private static void StartLocalMatch(params Key[] held)
        {
            GameStart.ToMainMenu();
            StellarManager.Instance.SimulationSystem.StartOfflineSimulation(new RuntimeConfig());
            Assert.True(EngineHost.RunUntil(() => QuantumRunner.Default != null && QuantumRunner.Default.IsRunning, 60));
            foreach (Key key in held)
            {
                InputHost.Hold(key);
            }
            InputSystem.SetInputMode("match", InputContext.Gameplay);
            EngineHost.RunFrames(5);
        }

        [Fact]
        public void HeldKeysReachTheLocalPlayersQuantumInput()
        {
            StartLocalMatch();
            try
            {
                InputHost.Hold(Key.X);
                InputHost.Hold(Key.RightArrow);
                EngineHost.RunFrames(5);

                Assert.Equal(InputFlag.AbilityOne, Player1Input().InputFlag);
                Assert.True(Player1Input().LeftStickX > 0);
            }
            finally
            {
                InputHost.ReleaseAll();
                QuantumRunner.ShutdownAll();
            }
        }

        [Fact]
        public void AButtonHeldWhenTheMatchInputStartsIsIgnoredUntilReleased()
        {
            StartLocalMatch(Key.X);
            try
            {
                Assert.Equal(InputFlag.None, Player1Input().InputFlag);
                InputHost.Release(Key.X);
                EngineHost.RunFrames(5);
                InputHost.Hold(Key.X);
                EngineHost.RunFrames(5);

                Assert.Equal(InputFlag.AbilityOne, Player1Input().InputFlag);
            }
            finally
            {
                InputHost.ReleaseAll();
                QuantumRunner.ShutdownAll();
            }
        }
    }
}
