/*
 * Holds one player's result stats view: an animator, time-alive text, and round images with active
 * and inactive sprites; its Start and Update do nothing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TournamentMatchResultPlayerStats : MonoBehaviour
{
	public Animator Animator;

	public TextMeshProUGUI TimeAlive;

	public Image[] RoundsImages = new Image[0];

	public Sprite ActiveSprite;

	public Sprite InactiveSprite;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
