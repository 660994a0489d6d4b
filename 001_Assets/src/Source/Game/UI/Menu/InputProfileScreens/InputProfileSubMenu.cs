using Quantum;
using UnityEngine;

public class InputProfileSubMenu : SRMonoBehaviour {
    protected InputProfileScreen inputProfileScreen;

    protected MainMenu mainMenu => uiManager.MainMenu;

    public bool Active { get; private set; }

    public virtual void Initialize(InputProfileScreen inputProfileScreen) {
        this.inputProfileScreen = inputProfileScreen;
        gameObject.SetActive(false);
    }

    public virtual void Show() {
        gameObject.SetActive(true);
        Active = true;
    }

    public virtual void Hide() {
        gameObject.SetActive(false);
        Active = false;
    }
}
