/*
 * Campaign act entry that shows an act's image, name, locked, greyed-out and completed state. When
 * highlighted, it moves the campaign menu's player highlight onto itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CampaignActOption : UINavigationElement
{
	[Header("Act Select Option")]
	public TMP_Text ActNameText;
	public TMP_Text ActNameShadowText;
	public TMP_Text ActDescriptionText;
	public Image ActImage;
	public RectTransform HighlightRef;
	public GameObject LockedIcon;
	public GameObject GrayOutEffect;
	public GameObject CompletedIcon;
	public bool Initialized;

	private CampaignMenu campaignMenu;
	private CampaignActData actData;

	/// <summary>
	/// Must run before the option is highlighted, because ToggleHighlight uses the campaignMenu set
	/// here. A locked status turns on both the lock icon and the gray-out effect.
	/// </summary>
	public void Initialize(CampaignMenu campaignMenu, CampaignActData actData, ActStatus actStatus)
	{
		this.campaignMenu = campaignMenu;
		this.actData = actData;

		LockedIcon.SetActive(actStatus.Locked);
		GrayOutEffect.SetActive(actStatus.Locked);

		ActImage.sprite = actData.Sprite;
		CompletedIcon.SetActive(actStatus.Completed);
		ActNameText.text = actData.LocalizedName.GetLocalizedString();
		ActNameShadowText.text = actData.LocalizedName.GetLocalizedString();
		Initialized = true;
	}

	public override void ToggleHighlight(bool highlighted, int playerIndex)
	{
		base.ToggleHighlight(highlighted, playerIndex);

		if (highlighted)
		{
			// Always moves the highlight for player 0, whatever playerIndex was passed in.
			campaignMenu.PlayerHighlights.MovePlayerHighlight(0, HighlightRef);
		}
	}
}
