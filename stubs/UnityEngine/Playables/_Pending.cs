// Stand-in borrowed until the engine core stand-in (branch unity-core) has these types: declarations only, to be
// deleted when a merge brings the real ones.
namespace UnityEngine
{
    public partial class Sprite : Object
    {
    }

    public partial class Camera : Behaviour
    {
    }

    public partial class RenderTexture : Object
    {
    }

    public partial class AnimationClip : Object
    {
        public float length { get; set; }

        public bool isLooping { get; set; }
    }

    public partial class Animator : Behaviour
    {
    }
}
