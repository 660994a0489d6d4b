/*
 * Asset holding the credits scroll timings and speeds, and the list of credit sections.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreditsData : ScriptableObject
{
    public float TimeToStartScrolling;
    public float ScrollSpeed;
    public float ScrollQuickSpeed;
    public float ScrollRewindSpeed;
    public List<CreditsSectionData> Credits;
}
