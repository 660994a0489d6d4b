// The view of a runner entity: the prefab that Quantum's EntityViewUpdater instantiates for an entity whose View
// component names RunnerView.Asset. Its EntityView follows the entity's transform; its GameEntityManager, wired to
// the view's OnEntityInstantiated as the inspector wires it, sets the runner up (SpeedRunnersCharacterManager: the
// runner's model, indicator point, round-winner flag, item bubble, outline and trail) and its VFX manager.
using Quantum;
using UnityEngine;

namespace Player.Match
{
    public static class RunnerView
    {
        public const string Prefab = "Assets/Prefabs/Entities/Runner.prefab";
        public const string TrailPrefab = "Assets/Prefabs/Trails/DefaultTrail.prefab";

        /// <summary>The guid of the runner's EntityViewAsset, which the View component of a runner names.</summary>
        public static readonly AssetGuid Asset = new AssetGuid(30);

        public static void Register()
        {
            Scenes.Prefab(Prefab, Build);
            Scenes.Prefab(TrailPrefab, () => Player.Build.Add<SpeedRunnersCharacterTrail>("DefaultTrail").gameObject);
            UnityDB.Register(new EntityViewAsset { Guid = Asset, Path = "DB/Views/Runner", View = ((GameObject)EngineHost.LoadAsset(Prefab)).GetComponent<EntityView>() });
        }

        private static GameObject Build()
        {
            EntityView view = Player.Build.Add<EntityView>("Runner");
            GameObject root = view.gameObject;
            GameEntityManager entity = view.With<GameEntityManager>();
            entity.Entity = view;
            entity.RenderersManager = view.With<GameEntityRenderManager>();
            entity.MainTransform = Player.Build.Object("Main", root.transform).transform;
            entity.RotationPivotTransform = Player.Build.Object("RotationPivot", entity.MainTransform).transform;
            entity.RotationOffsetTransform = Player.Build.Object("RotationOffset", entity.RotationPivotTransform).transform;
            entity.Visuals = Player.Build.Object("Visuals", entity.RotationOffsetTransform).transform;
            entity.VFXManagers = new[] { (GameObject)EngineHost.LoadAsset(MatchVFX.RunnerPrefab) };
            entity.Character = Character(root.transform, view, entity);
            PersistentCalls.Wire(root, view, nameof(EntityView.OnEntityInstantiated), entity, nameof(GameEntityManager.OnInstantiated));
            return root;
        }

        private static SpeedRunnersCharacterManager Character(Transform parent, EntityView view, GameEntityManager entity)
        {
            SpeedRunnersCharacterManager character = Player.Build.Add<SpeedRunnersCharacterManager>("Character", parent);
            Transform root = character.transform;
            character.CharacterEntity = view;
            character.CenterReferencePoint = Player.Build.Add<CharacterReferencePoint>("Center", root);
            character.CenterReferencePoint.transform.localPosition = new Vector3(0, 1, 0);
            character.CenterReferencePoint.PlayerBoxSize = new Vector2(0.5f, 1f);
            Player.Build.Object("Offset", character.CenterReferencePoint.transform);
            character.CharacterIndicatorPoint = Player.Build.Object("IndicatorPoint", root).transform;
            character.CharacterIndicatorPoint.localPosition = new Vector3(0, 2.5f, 0);
            character.RootTransform = root;
            character.RoundWinnerFlagAnimator = Start.MainMenuScene.UiAnimator("RoundWinnerFlag", root);
            character.ItemBubbleIndicator = ItemBubble(root);
            character.OutlineManager = character.With<CharacterOutlineManager>();
            character.OutlineManager.GameEntityManager = entity;
            character.OutlineManager.OutlinesData = Scenes.Data<OutlinesData>("OutlinesData");
            character.TrailManager = character.With<SpeedRunnersCharacterTrailManager>();
            character.TrailManager.CharacterManager = character;
            character.TrailManager.RootGameObject = parent.gameObject;
            character.VOData = Scenes.Data<SpeedRunnersCharacterVOData>("SpeedRunnerVOData");
            return character;
        }

        private static ItemBubbleHUD ItemBubble(Transform parent)
        {
            ItemBubbleHUD bubble = Player.Build.Ui<ItemBubbleHUD>("ItemBubble", parent);
            bubble.ItemBubble = Player.Build.Object("Bubble", bubble.transform, false);
            bubble.Animator = bubble.With<Animator>();
            bubble.ItemMaskImage = Player.Build.Image("ItemMask", bubble.ItemBubble.transform);
            bubble.ItemIcon = Player.Build.Image("ItemIcon", bubble.ItemBubble.transform);
            bubble.ContainerShadow = Player.Build.Image("ContainerShadow", bubble.ItemBubble.transform);
            bubble.ContainerMask = Player.Build.Image("ContainerMask", bubble.ItemBubble.transform);
            bubble.ContainerPattern = Player.Build.Image("ContainerPattern", bubble.ItemBubble.transform);
            bubble.BubbleTail = Player.Build.Image("BubbleTail", bubble.ItemBubble.transform);
            return bubble;
        }
    }
}
