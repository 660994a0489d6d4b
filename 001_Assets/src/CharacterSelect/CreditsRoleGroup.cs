/*
 * Fills one credits block. The role title goes into one text, and each employee is appended to the
 * other followed by a newline, so the text ends with a line break.
 */
using TMPro;
using UnityEngine;

public class CreditsRoleGroup : MonoBehaviour
{
    public TMP_Text RoleNameText;
    public TMP_Text ExployeesText;

    public void SetData(CreditsRoleData data)
    {
        RoleNameText.text = data.RoleTitle;
        ExployeesText.text = "";
        foreach(var employee in data.Employees)
        {
            ExployeesText.text += employee + "\n";

        }
    }
}
