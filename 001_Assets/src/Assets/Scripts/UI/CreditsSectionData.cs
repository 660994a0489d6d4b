using System;
using System.Collections.Generic;

[Serializable]
public class CreditsSectionData
{
    public string SectionName;
    public List<CreditsRoleData> Roles;
}
