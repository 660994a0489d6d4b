// Stand-in for Quantum's asset model: AssetGuid, AssetObject (the simulation side of an asset), asset references
// (AssetRef, AssetRef<T>, IAssetRef<T> that the generated AssetRef<Name> structs implement) and the resource manager
// that finds assets by guid or path among the ones registered with it.
using System;
using System.Collections.Generic;

namespace Quantum
{
    [Serializable]
    public struct AssetGuid : IEquatable<AssetGuid>, IComparable<AssetGuid>
    {
        public const int SIZE = 8;

        public long Value;

        public AssetGuid(long value)
        {
            Value = value;
        }

        public static AssetGuid Invalid => default;

        public bool IsValid => Value != 0;

        public static bool operator ==(AssetGuid a, AssetGuid b) => a.Value == b.Value;
        public static bool operator !=(AssetGuid a, AssetGuid b) => a.Value != b.Value;

        public bool Equals(AssetGuid other) => Value == other.Value;
        public override bool Equals(object obj) => obj is AssetGuid other && Value == other.Value;
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(AssetGuid other) => Value.CompareTo(other.Value);
        public override string ToString() => Value.ToString();
    }

    [Serializable]
    public struct AssetObjectIdentifier
    {
        public AssetGuid Guid;
        public string Path;
    }

    /// <summary>The simulation side of an asset: plain data found by guid or path.</summary>
    [Serializable]
    public abstract partial class AssetObject
    {
        public AssetObjectIdentifier Identifier;

        public AssetGuid Guid
        {
            get => Identifier.Guid;
            set => Identifier.Guid = value;
        }

        public string Path
        {
            get => Identifier.Path;
            set => Identifier.Path = value;
        }

        /// <summary>Called when a resource manager hands the asset out for the first time.</summary>
        public virtual void Loaded(IResourceManager resourceManager)
        {
        }

        /// <summary>Called when the resource manager disposes the asset.</summary>
        public virtual void Disposed(IResourceManager resourceManager)
        {
        }

        public override string ToString() => $"{GetType().Name} {Guid} ({Path})";
    }

    /// <summary>What the generated AssetRef&lt;Name&gt; structs implement: the guid of an asset of type T.</summary>
    public interface IAssetRef<T> where T : AssetObject
    {
        AssetGuid Id { get; }
    }

    [Serializable]
    public struct AssetRef : IEquatable<AssetRef>
    {
        public const int SIZE = 8;

        public AssetGuid Id;

        public AssetRef(AssetGuid id)
        {
            Id = id;
        }

        public bool IsValid => Id.IsValid;

        public static implicit operator AssetRef(AssetObject value) => new AssetRef(value == null ? default : value.Guid);

        public static bool operator ==(AssetRef a, AssetRef b) => a.Id == b.Id;
        public static bool operator !=(AssetRef a, AssetRef b) => a.Id != b.Id;

        public bool Equals(AssetRef other) => Id == other.Id;
        public override bool Equals(object obj) => obj is AssetRef other && Id == other.Id;
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => ToString(Id);

        public static string ToString(AssetGuid id) => id.IsValid ? $"[Asset {id}]" : "[Asset None]";
    }

    [Serializable]
    public struct AssetRef<T> : IAssetRef<T>, IEquatable<AssetRef<T>> where T : AssetObject
    {
        public const int SIZE = 8;

        public AssetGuid Id;

        public AssetRef(AssetGuid id)
        {
            Id = id;
        }

        AssetGuid IAssetRef<T>.Id => Id;

        public bool IsValid => Id.IsValid;

        public static implicit operator AssetRef<T>(T value) => new AssetRef<T>(value == null ? default : value.Guid);
        public static implicit operator AssetRef(AssetRef<T> value) => new AssetRef(value.Id);
        public static explicit operator AssetRef<T>(AssetRef value) => new AssetRef<T>(value.Id);

        public static bool operator ==(AssetRef<T> a, AssetRef<T> b) => a.Id == b.Id;
        public static bool operator !=(AssetRef<T> a, AssetRef<T> b) => a.Id != b.Id;

        public bool Equals(AssetRef<T> other) => Id == other.Id;
        public override bool Equals(object obj) => obj is AssetRef<T> other && Id == other.Id;
        public override int GetHashCode() => Id.GetHashCode();
        public override string ToString() => AssetRef.ToString(Id);
    }

    /// <summary>Finds the simulation's assets.</summary>
    public interface IResourceManager
    {
        AssetObject GetAsset(AssetGuid guid);
        AssetObject GetAsset(string path);
    }

    /// <summary>One asset known to a resource manager.</summary>
    public sealed class AssetResource
    {
        public AssetGuid Guid;
        public string Path;
        public AssetObject AssetObject;

        /// <summary>Where the asset comes back from after DisposeAsset (the Unity wrapper's loader), or null.</summary>
        public Func<AssetObject> Source;

        public bool IsLoaded => AssetObject != null;
    }

    /// <summary>A resource manager over a set of registered assets. Guids are given to assets that have none.</summary>
    public class ResourceManagerStatic : IResourceManager
    {
        private const long FirstGeneratedGuid = 1L << 40;

        private readonly Dictionary<AssetGuid, AssetResource> byGuid = new Dictionary<AssetGuid, AssetResource>();
        private readonly Dictionary<string, AssetResource> byPath = new Dictionary<string, AssetResource>(StringComparer.Ordinal);
        private readonly HashSet<AssetGuid> loadedOnce = new HashSet<AssetGuid>();
        private readonly List<AssetGuid> pendingDispose = new List<AssetGuid>();
        private long nextGuid = FirstGeneratedGuid;

        /// <summary>Asked when a path is not registered; may return an asset to register (UnityDB loads host assets here).</summary>
        public Func<string, AssetObject> MissingPathResolver;

        public IEnumerable<AssetResource> AssetResources => byGuid.Values;

        public AssetResource Register(AssetObject asset, Func<AssetObject> source = null)
        {
            if (asset == null)
            {
                return null;
            }
            if (!asset.Guid.IsValid)
            {
                while (byGuid.ContainsKey(new AssetGuid(nextGuid)))
                {
                    nextGuid++;
                }
                asset.Guid = new AssetGuid(nextGuid++);
            }
            if (string.IsNullOrEmpty(asset.Path))
            {
                asset.Path = asset.GetType().Name + "/" + asset.Guid.Value;
            }
            if (byGuid.TryGetValue(asset.Guid, out AssetResource resource) && resource.Path != asset.Path)
            {
                byPath.Remove(resource.Path);
            }
            resource ??= new AssetResource();
            resource.Guid = asset.Guid;
            resource.Path = asset.Path;
            resource.AssetObject = asset;
            resource.Source = source ?? resource.Source;
            byGuid[asset.Guid] = resource;
            byPath[asset.Path] = resource;
            return resource;
        }

        public bool Unregister(AssetGuid guid)
        {
            if (!byGuid.TryGetValue(guid, out AssetResource resource))
            {
                return false;
            }
            byGuid.Remove(guid);
            byPath.Remove(resource.Path);
            loadedOnce.Remove(guid);
            return true;
        }

        public AssetResource GetResource(AssetGuid guid) => byGuid.TryGetValue(guid, out AssetResource resource) ? resource : null;

        public AssetObject GetAsset(AssetGuid guid)
        {
            return byGuid.TryGetValue(guid, out AssetResource resource) ? Load(resource) : null;
        }

        public AssetObject GetAsset(string path)
        {
            if (path == null)
            {
                return null;
            }
            if (byPath.TryGetValue(path, out AssetResource resource))
            {
                return Load(resource);
            }
            AssetObject found = MissingPathResolver?.Invoke(path);
            if (found == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(found.Path))
            {
                found.Path = path;
            }
            return Load(Register(found));
        }

        private AssetObject Load(AssetResource resource)
        {
            if (resource.AssetObject == null && resource.Source != null)
            {
                resource.AssetObject = resource.Source();
                if (resource.AssetObject != null)
                {
                    resource.AssetObject.Identifier = new AssetObjectIdentifier { Guid = resource.Guid, Path = resource.Path };
                }
            }
            if (resource.AssetObject != null && loadedOnce.Add(resource.Guid))
            {
                resource.AssetObject.Loaded(this);
            }
            return resource.AssetObject;
        }

        /// <summary>Marks the asset for disposal; it is released at MainThreadSimulationEnded.</summary>
        public void DisposeAsset(AssetGuid guid)
        {
            if (byGuid.ContainsKey(guid) && !pendingDispose.Contains(guid))
            {
                pendingDispose.Add(guid);
            }
        }

        /// <summary>Releases the assets marked for disposal: they are loaded again from their source when next asked for.</summary>
        public void MainThreadSimulationEnded()
        {
            foreach (AssetGuid guid in pendingDispose)
            {
                if (byGuid.TryGetValue(guid, out AssetResource resource) && resource.AssetObject != null && loadedOnce.Remove(guid))
                {
                    resource.AssetObject.Disposed(this);
                    if (resource.Source != null)
                    {
                        resource.AssetObject = null;
                    }
                }
            }
            pendingDispose.Clear();
        }

        public void Clear()
        {
            byGuid.Clear();
            byPath.Clear();
            loadedOnce.Clear();
            pendingDispose.Clear();
            nextGuid = FirstGeneratedGuid;
        }
    }

    /// <summary>Menu order constants of the asset wrappers' CreateAssetMenu attributes.</summary>
    public static class EditorDefines
    {
        public const int AssetMenuPriority = -1000;
        public const int AssetMenuPriorityStart = -1000;
        public const int AssetMenuPriorityConfigurations = AssetMenuPriorityStart + 1;
        public const int AssetMenuPriorityDemo = AssetMenuPriorityStart + 100;
        public const int AssetMenuPriorityQuantum = AssetMenuPriorityStart + 200;
    }
}
