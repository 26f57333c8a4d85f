/*
 * Empty base that lets bonus-stage objects such as CloudManager share one type.
 */
using UnityEngine;

public class AbsBonus : AbsObjectController
{
}
