using UnityEngine;

public static class GameObjectUtils
{
    public static void Show(GameObject gameObject)
    {
        gameObject.SetActive(true);
    }

    public static void Hide(GameObject gameObject)
    {
        gameObject.SetActive(false);
    }

    public static void Show(Component component)
    {
        component.gameObject.SetActive(true);
    }

    public static void Hide(Component component)
    {
        component.gameObject.SetActive(false);
    }
}
