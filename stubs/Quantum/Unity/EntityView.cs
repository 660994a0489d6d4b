// Stand-in for Quantum's entity views: EntityView (the GameObject that shows an entity) and EntityViewUpdater, which
// binds views to entities (scene views of map entities; prefab views of entities whose View component names an
// EntityViewAsset), moves them with the entities' Transform2D/Transform3D and removes views of destroyed entities.
using System;
using System.Collections.Generic;
using Photon.Deterministic;
using UnityEngine;

namespace Quantum
{
    public unsafe class EntityView : MonoBehaviour
    {
        /// <summary>Moves the GameObject with the entity's transform component on each view update.</summary>
        public bool SynchronizeTransform = true;

        public EntityRef EntityRef { get; private set; }

        public QuantumGame Game { get; private set; }

        /// <summary>True for a view that was in the scene (a map entity's), false for one the updater instantiated.</summary>
        public bool IsSceneView { get; private set; }

        public Action<QuantumGame> OnEntityInstantiated;

        public Action<QuantumGame> OnEntityDestroyed;

        internal void Bind(QuantumGame game, EntityRef entity, bool sceneView)
        {
            Game = game;
            EntityRef = entity;
            IsSceneView = sceneView;
            EntityViewUpdater.Register(this);
            OnEntityInstantiated?.Invoke(game);
        }

        internal void Unbind()
        {
            OnEntityDestroyed?.Invoke(Game);
            EntityViewUpdater.Unregister(this);
        }

        /// <summary>Copies the entity's position and rotation from the frame (Transform2D in the XY plane, Transform3D).</summary>
        public void UpdateFromFrame(Frame frame)
        {
            if (!SynchronizeTransform || frame == null)
            {
                return;
            }
            if (frame.Unsafe.TryGetPointer(EntityRef, out Transform2D* t2))
            {
                Vector3 position = transform.position;
                transform.position = new Vector3(t2->Position.X.AsFloat, t2->Position.Y.AsFloat, position.z);
                transform.rotation = Quaternion.Euler(0, 0, (t2->Rotation * FP.Rad2Deg).AsFloat);
            }
            else if (frame.Unsafe.TryGetPointer(EntityRef, out Transform3D* t3))
            {
                transform.position = t3->Position.ToUnityVector3();
                transform.rotation = t3->Rotation.ToUnityQuaternion();
            }
        }

        private void OnDestroy()
        {
            EntityViewUpdater.Unregister(this);
        }
    }

    /// <summary>The asset of a view prefab, named by the View component.</summary>
    [Serializable]
    public class EntityViewAsset : AssetObject
    {
        public EntityView View;
    }

    [Serializable]
    public struct AssetRefEntityView : IAssetRef<EntityViewAsset>, IEquatable<AssetRefEntityView>
    {
        public const int SIZE = 8;

        public AssetGuid Id;

        AssetGuid IAssetRef<EntityViewAsset>.Id => Id;

        public static implicit operator AssetRefEntityView(EntityViewAsset value) => new AssetRefEntityView { Id = value == null ? default : value.Guid };

        public bool Equals(AssetRefEntityView other) => Id == other.Id;
        public override bool Equals(object obj) => obj is AssetRefEntityView other && Id == other.Id;
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => AssetRef.ToString(Id);
    }

    /// <summary>Keeps the views of a game's entities: binds, instantiates, moves and removes them after each update.</summary>
    public unsafe class EntityViewUpdater : MonoBehaviour
    {
        private static readonly Dictionary<EntityRef, EntityView> views = new Dictionary<EntityRef, EntityView>();
        private QuantumGame observedGame;

        internal static void Register(EntityView view) => views[view.EntityRef] = view;

        internal static void ClearViews() => views.Clear();

        internal static void Unregister(EntityView view)
        {
            if (views.TryGetValue(view.EntityRef, out EntityView current) && ReferenceEquals(current, view))
            {
                views.Remove(view.EntityRef);
            }
        }

        /// <summary>The view bound to the entity, or null.</summary>
        public EntityView GetView(EntityRef entity)
        {
            return views.TryGetValue(entity, out EntityView view) && view ? view : null;
        }

        public IEnumerable<EntityView> ActiveViews => views.Values;

        public void SetCurrentGame(QuantumGame game)
        {
            observedGame = game;
        }

        private QuantumGame CurrentGame => observedGame != null && !observedGame.IsDestroyed ? observedGame : QuantumRunner.Default?.Game;

        private void LateUpdate()
        {
            QuantumGame game = CurrentGame;
            Frame frame = game?.Frames.Verified;
            if (game == null || game.IsDestroyed || frame == null)
            {
                return;
            }
            ComponentFilter<View> filter = frame.Filter<View>();
            while (filter.Next(out EntityRef entity, out View view))
            {
                if (views.ContainsKey(entity) || !view.Current.Id.IsValid)
                {
                    continue;
                }
                EntityViewAsset asset = frame.FindAsset<EntityViewAsset>(view.Current.Id);
                if (asset != null && asset.View != null)
                {
                    EntityView instance = Instantiate(asset.View);
                    instance.Bind(game, entity, false);
                }
            }
            foreach (EntityView view in new List<EntityView>(views.Values))
            {
                if (!view)
                {
                    continue;
                }
                if (view.Game == game && !frame.Exists(view.EntityRef))
                {
                    view.Unbind();
                    if (!view.IsSceneView)
                    {
                        Destroy(view.gameObject);
                    }
                    continue;
                }
                if (view.Game == game)
                {
                    view.UpdateFromFrame(frame);
                }
            }
        }
    }
}
