using System.Collections;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Localization;

public class CreditsScreen : MainMenuScreen
{
	public CreditsData CreditsData;
	public Transform ContentParent;
	public CreditsSectionTitle SectionTitlePrefab;
	public CreditsRoleGroup RoleGroupPrefab;
	public Transform EndingMarker;
	public Transform EndingMarkerEndPosition;
	public Transform StartSection;
	public Transform EndSection;
	public RectTransformAutoRebuild RectTransformAutoRebuild;
	public LocalizedString SpeedUpString;
	public LocalizedString RewindString;

	private DataManager dataManager => GameManager.Instance.DataManager;
	private OnlineManager onlineManager => GameManager.Instance.OnlineManager;

	private bool starting;
	private float timerForStartScroll;
	private bool scrolling;
	private Vector3 scrollStartingPosition;

	public override void Initialize()
	{
		base.Initialize();

		scrollStartingPosition = ContentParent.transform.position;
	}

	public override void Load()
	{
		base.Load();

		ApplyData();

		MainMenu.Header.Hide();
	}

	public override void Show()
	{
		base.Show();

		MainMenu.Footer.AddFooterButton(SpeedUpString.GetLocalizedString(), UIKey.Down);
		MainMenu.Footer.AddFooterButton(RewindString.GetLocalizedString(), UIKey.Up);
		MainMenu.Footer.SetBackAction();
		MainMenu.Footer.SetBackgroundState(ScreenFooterBackgroundState.Hide);

		ContentParent.transform.position = scrollStartingPosition;
		starting = true;
		timerForStartScroll = 0;

		RectTransformAutoRebuild.Rebuild();

#if !DB_DISABLED
		StellarEvents.PhotomRoomInfoUpdate += PhotomRoomInfoUpdate;
#endif
	}

	public override void UpdateScreen()
	{
		base.UpdateScreen();

		if (inputSystem.GetUIInputDown(UIKey.Cancel))
		{
			if (dataManager.CampaignManager != null && dataManager.CampaignManager.FromCampaign)
			{
				dataManager.CampaignManager.FromCampaign = false;
				dataManager.CampaignManager = null;
#if !DB_DISABLED
				StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
#endif
				MainMenu.ChangeScreen(nameof(MainMenuHub));
			}
			else
			{
#if !DB_DISABLED
				StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
#endif
				MainMenu.ChangeScreen("ExtrasMenu");
			}
		}

		float currentScrollSpeed = CreditsData.ScrollSpeed;

		if (inputSystem.GetUIInputHold(UIKey.Down))
		{
			currentScrollSpeed = CreditsData.ScrollQuickSpeed;
		}
		else if (inputSystem.GetUIInputHold(UIKey.Up))
		{
			currentScrollSpeed = CreditsData.ScrollRewindSpeed;
		}

		if (starting)
		{
			timerForStartScroll += Time.deltaTime;

			if (timerForStartScroll > CreditsData.TimeToStartScrolling)
			{
				scrolling = true;
				starting = false;
			}
		}

		if (scrolling)
		{
			Vector3 newPosition = ContentParent.transform.position;
			newPosition.y += currentScrollSpeed * Time.deltaTime;

			if (newPosition.y < scrollStartingPosition.y)
			{
				newPosition.y = scrollStartingPosition.y;
			}

			ContentParent.transform.position = newPosition;

			if (EndingMarker.transform.position.y > EndingMarkerEndPosition.transform.position.y)
			{
#if !DB_DISABLED
				StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
#endif
				MainMenu.ChangeScreen(nameof(MainMenuHub));
			}
		}
	}

	[Button("Apply Data")]
	public void ApplyData()
	{
		StartSection.SetParent(null);
		EndSection.SetParent(null);

		while (ContentParent.childCount > 0)
		{
			DestroyImmediate(ContentParent.GetChild(0).gameObject);
		}

		StartSection.SetParent(ContentParent);

		foreach (CreditsSectionData sectionData in CreditsData.Credits)
		{
			CreditsSectionTitle sectionTitle = Instantiate(SectionTitlePrefab, ContentParent);
			sectionTitle.SetData(sectionData.SectionName);

			foreach (CreditsRoleData roleData in sectionData.Roles)
			{
				CreditsRoleGroup roleGroup = Instantiate(RoleGroupPrefab, ContentParent);
				roleGroup.SetData(roleData);
			}
		}

		EndSection.SetParent(ContentParent);
	}

#if !DB_DISABLED
	private void PhotomRoomInfoUpdate()
	{
		var playerList = onlineManager.GetPlayersList(true);

		if (playerList == null)
		{
			return;
		}

		// Check for someone else entering the room
		if (playerList.Count > 1)
		{
			StellarEvents.PhotomRoomInfoUpdate -= PhotomRoomInfoUpdate;
			ReturnToPreviousScreen();

			MainMenu.Header.ProfileEnabled = false;
			MainMenu.PreviousScreen.PhotomRoomInfoUpdate();
		}
	}
#endif

	public override void Hide()
	{
		base.Hide();

		starting = false;
		scrolling = false;

		StartCoroutine(ResetWithDelay());

		MainMenu.Footer.SetState(ScreenFooterState.None, true);
		MainMenu.Footer.SetBackgroundState(ScreenFooterBackgroundState.Show);
	}

	IEnumerator ResetWithDelay()
	{
		yield return new WaitForSeconds(0.5f);

		ContentParent.transform.position = scrollStartingPosition;
	}
}
