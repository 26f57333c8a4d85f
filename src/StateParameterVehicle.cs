/*
 * The ship's per-run state flags, set by the controllers that start and end each state (boost,
 * freeze boost, fevers, magnet, win, death) and cleared by Init at the start of a run.
 */
public class StateParameterVehicle
{
    public bool isBoosting;
    public bool isBoostingFreeze;
    public bool isFever1;
    public bool isFever2;
    public bool isMagnetting;
    public bool isWin;
    public bool isDie;

    public void Init(AbsVehicleController vehicleController)
    {
        isBoosting = false;
        isBoostingFreeze = false;
        isFever1 = false;
        isFever2 = false;
        isMagnetting = false;
        isWin = false;
        isDie = false;
    }
}
