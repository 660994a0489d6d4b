// Stand-in for the FMOD core API's value types (namespace FMOD): result codes, vectors, 3D attributes, GUIDs.
namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE,
        ERR_EVENT_NOTFOUND,
    }

    public struct VECTOR
    {
        public float x;
        public float y;
        public float z;
    }

    public struct ATTRIBUTES_3D
    {
        public VECTOR position;
    }

    public struct GUID
    {
        public int Data1;
        public int Data2;
        public int Data3;
        public int Data4;
    }
}
