/*
 * Exposes the floor's Animator, which the character spawner triggers after an eliminated
 * character's explosion.
 */
using UnityEngine;

public class TournamentMatchResultCharacterFloor : MonoBehaviour
{
	public Animator Animator;
}
