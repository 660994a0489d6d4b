// The "Transition" scene that the SceneLoader passes through between screens and stages: its TransitionScene tells
// the SceneLoader to load the next scene.
namespace Player.Start
{
    public static class TransitionScene
    {
        public static void Register()
        {
            Scenes.Scene("Transition", () => Build.Add<global::TransitionScene>("TransitionScene").gameObject);
        }
    }
}
