// The main menu's input profile screen ("InputProfile", the settings' Controls option): the profile list with the new
// and delete options, the profile editor (one option a gameplay input, left and right movement, reset to default),
// the key editor, the delete list and the confirmation.
using Player.Start;
using UnityEngine;
using UnityEngine.Localization;

namespace Player.Settings
{
    public static class InputProfileScreenContents
    {
        /// <summary>Profiles a player can keep (options of the list and of the delete menu).</summary>
        public const int ProfileSlots = 4;

        /// <summary>Gameplay inputs the editor shows at most.</summary>
        public const int InputSlots = 4;

        public static void Register()
        {
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                InputProfileScreen screen = MainMenuScene.Screen<InputProfileScreen>("InputProfile", MainMenuScene.Screens(root), "FromMainMenu");
                Transform panel = screen.GetPanel().transform;
                screen.TitleText = Build.Text("Title", panel);
                screen.DescriptionText = Build.Text("Description", panel);

                InputProfileSelectSubMenu select = Build.Ui<InputProfileSelectSubMenu>("Profiles", panel);
                select.ProfileNavigator = Build.Navigator("Options", select.transform);
                select.NewProfileNameString = new LocalizedString("InputProfiles", "Profile");
                select.NewProfileOption = ProfileOption("New", select.ProfileNavigator);
                select.DeleteProfileOption = ProfileOption("Delete", select.ProfileNavigator);
                for (int i = 0; i < ProfileSlots; i++)
                {
                    select.ProfileOptions.Add(ProfileOption("Profile" + i, select.ProfileNavigator));
                }
                screen.InputProfileSelectSubMenu = select;

                EditInputProfile edit = Build.Ui<EditInputProfile>("EditProfile", panel);
                edit.InputNavigator = Build.Navigator("Inputs", edit.transform);
                edit.InputNavigator.ScrollContent = edit.InputNavigator.GetComponent<RectTransform>();
                for (int i = 0; i < InputSlots; i++)
                {
                    edit.InputOptions.Add(InputOption("Input" + i, edit.InputNavigator));
                }
                edit.LeftInputOption = InputOption("Left", edit.InputNavigator);
                edit.LeftInputOption.InputName.text = "Left";
                edit.RightInputOption = InputOption("Right", edit.InputNavigator);
                edit.RightInputOption.InputName.text = "Right";
                Build.Element<UINavigationElement>("ResetToDefault", edit.InputNavigator, edit.ResetProfileToDefault);
                screen.EditInputProfileMenu = edit;

                InputEditorSubMenu editor = Build.Ui<InputEditorSubMenu>("EditInput", panel);
                editor.InputOptionOld = InputOption("Old", null, editor.transform);
                editor.InputOptionNew = InputOption("New", null, editor.transform);
                editor.NewInputText = Build.Text("NewInputText", editor.transform).gameObject;
                screen.EditInputMenu = editor;

                DeleteInputProfileSubMenu delete = Build.Ui<DeleteInputProfileSubMenu>("DeleteProfile", panel);
                delete.DeleteProfileNavigator = Build.Navigator("Options", delete.transform);
                delete.DeleteProfileNavigator.ScrollContent = delete.DeleteProfileNavigator.GetComponent<RectTransform>();
                for (int i = 0; i < ProfileSlots; i++)
                {
                    delete.InputDeleteProfileOptions.Add(ProfileOption("Profile" + i, delete.DeleteProfileNavigator));
                }
                screen.DeleteInputProfileMenu = delete;

                InputProfileConfirmSubMenu confirm = Build.Ui<InputProfileConfirmSubMenu>("Confirm", panel);
                confirm.ConfirmInputNavigator = Build.Navigator("Options", confirm.transform);
                confirm.ConfirmButton = Build.Element<UINavigationElement>("Confirm", confirm.ConfirmInputNavigator);
                confirm.ConfirmText = Build.Text("Text", confirm.ConfirmButton.transform);
                confirm.CancelButton = Build.Element<UINavigationElement>("Cancel", confirm.ConfirmInputNavigator);
                screen.ConfirmMenu = confirm;
            });
        }

        private static InputProfileOption ProfileOption(string name, UINavigator navigator)
        {
            InputProfileOption option = Build.Element<InputProfileOption>(name, navigator);
            option.ProfileName = Build.Text("Name", option.transform, name);
            return option;
        }

        /// <summary>An input option (name, key icon, warning when unbound), in the navigator or else under the parent.</summary>
        private static InputOption InputOption(string name, UINavigator navigator, Transform parent = null)
        {
            InputOption option = navigator != null ? Build.Element<InputOption>(name, navigator) : Build.Ui<InputOption>(name, parent);
            option.InputName = Build.Text("Name", option.transform);
            option.IconSegment = Build.Object("IconSegment", option.transform);
            option.InputIcon = Build.Image("Icon", option.IconSegment.transform);
            option.WarningSegment = Build.Object("WarningSegment", option.transform, false);
            return option;
        }
    }
}
