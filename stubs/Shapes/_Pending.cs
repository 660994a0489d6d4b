// Stand-ins borrowed until the unity-modules (Rendering) branch brings the real ones.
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
