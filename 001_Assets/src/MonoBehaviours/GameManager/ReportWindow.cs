/// <summary>
/// The bug report window.
/// </summary>
public class ReportWindow : SRMonoBehaviour
{
    public delegate void OnReportWindowStateChanged(bool isActive);
    public event OnReportWindowStateChanged ReportWindowStateChanged;

    public void Show()
    {
        gameObject.SetActive(true);
        ReportWindowStateChanged?.Invoke(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        ReportWindowStateChanged?.Invoke(false);
    }
}
