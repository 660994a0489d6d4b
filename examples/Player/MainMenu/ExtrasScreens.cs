// The extras' screens, added to the "MainMenu" scene: the credits ("CreditsScreen": CreditsData's sections and roles
// instantiated from their prefabs into the scrolling content, whose ending marker reaching its end position ends the
// credits) and the item glossary ("ItemGlossaryMenu": an option for each of GlossaryItemsData's items, the highlighted
// one's title, description and pictures shown beside them).
using System.Reflection;
using Player.Start;
using UnityEngine;

namespace Player.Menus
{
    public static class ExtrasScreens
    {
        private const string SectionTitlePrefab = "Assets/Prefabs/UI/Credits/CreditsSectionTitle.prefab";
        private const string RoleGroupPrefab = "Assets/Prefabs/UI/Credits/CreditsRoleGroup.prefab";

        /// <summary>The distance the credits' content scrolls before its ending marker reaches the end position.</summary>
        public const float CreditsLength = 600f;

        public static void Register()
        {
            Scenes.Prefab(SectionTitlePrefab, () =>
            {
                CreditsSectionTitle title = Build.Ui<CreditsSectionTitle>("CreditsSectionTitle", null);
                title.TitleText = Build.Text("TitleText", title.transform);
                return title.gameObject;
            });
            Scenes.Prefab(RoleGroupPrefab, () =>
            {
                CreditsRoleGroup group = Build.Ui<CreditsRoleGroup>("CreditsRoleGroup", null);
                group.RoleNameText = Build.Text("RoleNameText", group.transform);
                group.ExployeesText = Build.Text("EmployeesText", group.transform);
                return group.gameObject;
            });
            Scenes.Extend(Scenes.MainMenuScene, root =>
            {
                Transform screens = MainMenuScene.Screens(root);
                BuildCredits(screens);
                Parts.Log(root).Watched.Add(BuildGlossary(screens).ItemTitle);
            });
        }

        private static void BuildCredits(Transform screens)
        {
            CreditsScreen credits = MainMenuScene.Screen<CreditsScreen>("CreditsScreen", screens);
            Transform panel = credits.GetPanel().transform;
            credits.CreditsData = Scenes.Data<CreditsData>("CreditsData");
            credits.SectionTitlePrefab = ((GameObject)EngineHost.LoadAsset(SectionTitlePrefab)).GetComponent<CreditsSectionTitle>();
            credits.RoleGroupPrefab = ((GameObject)EngineHost.LoadAsset(RoleGroupPrefab)).GetComponent<CreditsRoleGroup>();
            credits.RectTransformAutoRebuild = credits.With<RectTransformAutoRebuild>();
            credits.ContentParent = Build.Ui<RectTransform>("Content", panel);
            credits.StartSection = Build.Ui<RectTransform>("StartSection", credits.ContentParent);
            credits.EndSection = Build.Ui<RectTransform>("EndSection", credits.ContentParent);
            credits.EndingMarker = Build.Ui<RectTransform>("EndingMarker", credits.EndSection);
            credits.EndingMarker.localPosition = new Vector3(0f, -CreditsLength, 0f);
            credits.EndingMarkerEndPosition = Build.Ui<RectTransform>("EndingMarkerEndPosition", panel);
        }

        private static ItemGlossaryMenu BuildGlossary(Transform screens)
        {
            ItemGlossaryMenu glossary = MainMenuScene.Screen<ItemGlossaryMenu>("ItemGlossaryMenu", screens);
            Transform panel = glossary.GetPanel().transform;
            GlossaryItemsData items = Scenes.Data<GlossaryItemsData>("GlossaryItemsData");
            typeof(ItemGlossaryMenu).GetField("GlossaryItemsData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(glossary, items);
            glossary.ItemTitle = Build.Text("ItemTitle", panel);
            glossary.ItemDescription = Build.Text("ItemDescription", panel);
            glossary.ItemIcon = Build.Image("ItemIcon", panel);
            glossary.ItemUsageIllustration = Build.Image("ItemUsageIllustration", panel);
            glossary.ItemWireframe = Build.Image("ItemWireframe", panel);
            UINavigator options = Build.Navigator("Options", panel);
            for (int i = 0; i < items.GlossaryItemsDataList.Count; i++)
            {
                GlossaryMenuOption option = Build.Element<GlossaryMenuOption>("Item" + i, options);
                option.OptionText = Build.Text("OptionText", option.transform);
                option.OptionIcon = Build.Image("OptionIcon", option.transform);
                glossary.Options.Add(option);
            }
            return glossary;
        }
    }
}
