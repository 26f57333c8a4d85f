/*
 * The gun visuals on the ship (VehicleUI), shown or hidden with the guns.
 */
public interface IVehicleUI
{
    void Init(AbsVehicleController vehicleController);
    void SetStateVehicleGun(bool isActive);
}
