// Stand-in for UnityEngine.ExposedReference<T>, IExposedPropertyTable and PropertyName: references from an asset to
// scene objects, resolved through a table that a PlayableDirector keeps.
using System;

namespace UnityEngine
{
    public struct PropertyName : IEquatable<PropertyName>
    {
        private readonly string value;

        public PropertyName(string name)
        {
            value = name ?? "";
        }

        public static bool IsNullOrEmpty(PropertyName prop) => string.IsNullOrEmpty(prop.value);

        public static implicit operator PropertyName(string name) => new PropertyName(name);

        public static bool operator ==(PropertyName a, PropertyName b) => a.Equals(b);

        public static bool operator !=(PropertyName a, PropertyName b) => !a.Equals(b);

        public bool Equals(PropertyName other) => (value ?? "") == (other.value ?? "");

        public override bool Equals(object obj) => obj is PropertyName p && Equals(p);

        public override int GetHashCode() => (value ?? "").GetHashCode();

        public override string ToString() => value ?? "";
    }

    public interface IExposedPropertyTable
    {
        void SetReferenceValue(PropertyName id, Object value);

        Object GetReferenceValue(PropertyName id, out bool idValid);

        void ClearReferenceValue(PropertyName id);
    }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        [SerializeField]
        public PropertyName exposedName;

        [SerializeField]
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null)
            {
                Object value = resolver.GetReferenceValue(exposedName, out bool valid);
                if (valid)
                {
                    return value as T;
                }
            }
            return defaultValue as T;
        }
    }
}
