// Stand-in borrowed until the unity-core branch brings the real RectTransform.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
    }
}
