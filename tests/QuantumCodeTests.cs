using System.Linq;
using Photon.Deterministic;
using Quantum;
using Quantum.Collections;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class QuantumCodeTests
    {
        [Fact]
        public void MapEntityPrototypeConvertsIntoItsComponentWithReferencesAndAssets()
        {
            EngineHost.Reset();
            GameEntityData data = UnityDB.Register(new GameEntityData { Guid = new AssetGuid(77), EntityName = new HashString("Speedrunner") });
            MapData map = new GameObject("Map").AddComponent<MapData>();
            EntityPrototype owner = new GameObject("Owner").AddComponent<EntityPrototype>();
            owner.transform.SetParent(map.transform);
            GameObject characterObject = new GameObject("Character");
            characterObject.transform.SetParent(map.transform);
            EntityPrototype character = characterObject.AddComponent<EntityPrototype>();
            Quantum.Prototypes.Unity.GameEntity_Prototype adapter = characterObject.AddComponent<EntityComponentGameEntity>().Prototype;
            adapter.Entity = character;
            adapter.Owner = owner;
            adapter.GameEntityData = data;
            adapter.FacingDirection = -1;
            adapter.SlotAttachments = new[] { new Quantum.Prototypes.SlotAttachmentData_Prototype { PropIDHash = 5, Slot = TargetSlot.RightHand } };

            Frame frame = new Frame();
            var entities = map.Materialize(frame);

            GameEntity component = frame.Get<GameEntity>(entities[1]);
            Assert.Equal(entities[1], component.Entity);
            Assert.Equal(entities[0], component.Owner);
            Assert.Equal(EntityRef.None, component.LastSpawned);
            Assert.Equal("Speedrunner", frame.FindAsset(component.GameEntityData).EntityName.Value);
            Assert.Equal(-1, component.FacingDirection);
            SlotAttachmentData slot = frame.ResolveList(component.SlotAttachments).Single();
            Assert.Equal((5, TargetSlot.RightHand), (slot.PropIDHash, slot.Slot));
            Assert.False(frame.Has<GameEntity>(entities[0]));
        }

        [Fact]
        public void RaceTimerEventOfTheRunningGameReachesTheCountdownHud()
        {
            EngineHost.Reset();
            GameObject timer = new GameObject("MatchCountdownHud");
            MatchCountdownHud hud = timer.AddComponent<MatchCountdownHud>();
            hud.TimerAnimator = timer.AddComponent<Animator>();
            hud.TimerText = timer.AddComponent<TextMeshProUGUI>();
            hud.TimerWarningThreshold = 10;
            hud.WarningColor = Color.red;
            hud.Initialization();
            QuantumRunner runner = QuantumRunner.StartGame("local", new QuantumRunner.StartParameters
            {
                RuntimeConfig = new RuntimeConfig(),
                GameMode = DeterministicGameMode.Local,
                PlayerCount = 1
            });
            try
            {
                Assert.True(EngineHost.RunUntil(() => runner.IsRunning, 10));

                runner.Game.Frames.Verified.Events.TimeRaceTimer(FP.FromFloat_UNSAFE(10.4f));
                Assert.True(EngineHost.RunUntil(() => hud.TimerText.text == "10", 10));
                Assert.Equal(Color.red, hud.TimerText.color);
                Assert.True(hud.TimerAnimator.GetBool("Show"));
            }
            finally
            {
                QuantumRunner.ShutdownAll();
            }
        }
    }
}
