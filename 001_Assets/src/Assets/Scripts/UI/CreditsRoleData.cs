using System;
using System.Collections.Generic;

[Serializable]
public class CreditsRoleData
{
    public string RoleTitle;
    public List<string> Employees;
}
