// Stand-in (pending): minimal declarations of engine core names (unity-core owns them) until a merge brings the real ones.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }
    }
}
