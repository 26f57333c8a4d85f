/*
 * One drone slot on the ship (an element of PublicInfoVehicle.listDronePosition): the point the drone
 * flies to, whether a drone holds it now, and which kind of drone that is.
 */
using System;
using UnityEngine;

[Serializable]
public class DronePosition
{
    public Transform transPosition;
    public bool isBeUsing;
    public IdDrone typeDrone;
}
