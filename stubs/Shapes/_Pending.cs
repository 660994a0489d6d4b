// Stand-ins borrowed until the unity-core (Camera) and unity-modules (Rendering) branches bring the real ones.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum CompareFunction
    {
        Always = 8,
    }
}

namespace UnityEngine.Rendering.Universal
{
    public enum RenderPassEvent
    {
        AfterRendering = 1000,
    }
}
