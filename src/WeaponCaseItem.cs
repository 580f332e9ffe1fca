/*
 * Holds a money flag plus Money and WSItem references, with no behaviour.
 */
using UnityEngine;

public class WeaponCaseItem : MonoBehaviour
{
    public bool money;
    public Money wsMoney;
    public WSItem wsItem;
}
