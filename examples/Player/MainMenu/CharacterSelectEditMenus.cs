// A character selector's edit menus (CharacterSelectScreen builds the selector): the edit menu that the ready menu's
// Edit (Tab) opens, whose runner, costume and controls options open those sub menus as the prefab's buttons do; the
// costume menu (a CharacterSelectCostumeOption for each costume that the character offers) and the controls menu
// ("default" and a CharacterSelectProfileOption for each saved input profile). Their options keep the navigation on
// selection, so a menu opened again (or the controls menu after a choice) still takes keys. Each menu's options are
// printed while it is shown, as "[menu] selector N CostumeMenu: Classic (chosen), Gold".
using System.Linq;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Menus
{
    public static class CharacterSelectEditMenus
    {
        public const int CostumeSlots = 4;

        public static void Build(CharacterSelectPanel panel)
        {
            EditMenu(panel);
            CostumeMenu(panel);
            ControlsMenu(panel);
        }

        private static void EditMenu(CharacterSelectPanel panel)
        {
            CharacterSelectSubPanel edit = CharacterSelectScreen.SubPanel<CharacterSelectSubPanel>("EditMenu", panel, UINavigator.NavigationStyles.Vertical, CharacterSelectorLocation.EditMenu);
            foreach (CharacterSelectorLocation location in new[] { CharacterSelectorLocation.RunnerMenu, CharacterSelectorLocation.CostumeMenu, CharacterSelectorLocation.ControlsMenu })
            {
                Player.Build.Element<CharacterSelectPanelUINavigationElement>(location.ToString(), edit.UINavigator, () => edit.selector.SetLocation(location)).DisableNavigationOnSelection = false;
            }
        }

        private static void CostumeMenu(CharacterSelectPanel panel)
        {
            CharacterSelectCostumeMenu costumes = CharacterSelectScreen.SubPanel<CharacterSelectCostumeMenu>("CostumeMenu", panel, UINavigator.NavigationStyles.Vertical, CharacterSelectorLocation.CostumeMenu);
            costumes.Options = costumes.UINavigator.transform;
            costumes.ScrollBar = Player.Build.Object("ScrollBar", costumes.transform, false);
            costumes.UINavigator.CancelEvent.AddListener(costumes.CancelOption);
            for (int i = 0; i < CostumeSlots; i++)
            {
                CharacterSelectCostumeOption option = Player.Build.Element<CharacterSelectCostumeOption>("Costume" + i, costumes.UINavigator);
                option.ButtonText = Player.Build.Text("Text", option.transform);
                option.SelectionEvent.AddListener(option.SelectOption);
                option.DisableNavigationOnSelection = false;
            }
            costumes.gameObject.AddComponent<OptionsLog>().SubPanel = costumes;
        }

        private static void ControlsMenu(CharacterSelectPanel panel)
        {
            CharacterSelectControlsMenu controls = CharacterSelectScreen.SubPanel<CharacterSelectControlsMenu>("ControlsMenu", panel, UINavigator.NavigationStyles.Vertical, CharacterSelectorLocation.ControlsMenu);
            controls.ProfileOptions = controls.UINavigator.transform;
            controls.DefaultString = new LocalizedString("MenuStrings", "Default");
            controls.ControllerProfileTipText = Player.Build.Text("ControllerProfileTip", controls.transform).gameObject;
            controls.ScrollBar = Player.Build.Object("ScrollBar", controls.transform, false);
            controls.UINavigator.CancelEvent.AddListener(controls.CancelOption);
            for (int i = 0; i <= Settings.InputProfileScreenContents.ProfileSlots; i++)
            {
                CharacterSelectProfileOption option = Player.Build.Element<CharacterSelectProfileOption>("Profile" + i, controls.UINavigator);
                option.ButtonText = Player.Build.Text("Text", option.transform);
                option.SelectedIcon = Player.Build.Object("SelectedIcon", option.transform, false);
                option.DisableNavigationOnSelection = false;
            }
            controls.gameObject.AddComponent<OptionsLog>().SubPanel = controls;
        }

        /// <summary>Prints the options that a sub menu lists when it shows them, the chosen one (the selector's costume, the
        /// profile whose icon is on) marked.</summary>
        public class OptionsLog : MonoBehaviour
        {
            public CharacterSelectSubPanel SubPanel;
            private string shown;

            private void LateUpdate()
            {
                CharacterSelector selector = SubPanel.selector;
                string now = string.Join(", ", SubPanel.UINavigator.Elements.Select(e => e.Element).Where(e => e.Enabled).Select((e, i) => e.GetComponentInChildren<TMPro.TMP_Text>().text
                    + ((e is CharacterSelectProfileOption profile ? profile.SelectedIcon.activeSelf : i == selector.CharacterCostume) ? " (chosen)" : "")));
                if (now != shown)
                {
                    shown = now;
                    Debug.Log("[menu] selector " + selector.SelectorNumber + " " + name + ": " + now);
                }
            }

            private void OnDisable()
            {
                shown = null;
            }
        }
    }
}
