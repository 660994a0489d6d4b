using Photon.Deterministic;

namespace Quantum
{
    /// <summary>
    /// How an effect plays: where (local to its entity's view or in the world), turned and scaled how, facing what
    /// </summary>
    [System.Serializable]
    public struct VFXPlayAttributes
    {
        public QBoolean OverridePosition;
        public QBoolean IsGlobalPosition;
        public FPVector3 Position;
        public QBoolean OverrideRotation;
        public FPVector3 Rotation;
        public QBoolean OverrideScale;
        public FPVector3 Scale;
        public QBoolean KeepFinalPosition;
        public QBoolean LookAtWorldCenter;
        public QBoolean LookAtCamera;
    }
}
