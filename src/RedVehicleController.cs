/*
 * Adds nothing to AbsVehicleController; all behaviour is inherited.
 */
using DG.Tweening;
using UnityEngine;

public class RedVehicleController : AbsVehicleController
{
}
