using Quantum;
using TMPro;

public class InputProfileOption : UINavigationElement {
    public TMP_Text ProfileName;

    public void Initialize(string profileName) {
        ProfileName.text = profileName;
    }
}
