/// <summary>
/// The notice shown while the game authenticates with the online services.
/// </summary>
public class OnlineAuthenticate : SRMonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
