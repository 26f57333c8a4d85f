/*
 * Scene references on the ship prefab. Each gun wave has one point in listPointWave whose children
 * are its muzzles, in order: GetListPosBullet(i) gives the muzzles of wave i of a weapon controller
 * (the main and advance controllers both count their waves from 0). listDronePosition holds the drone
 * slots and whether a drone is using each one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PublicInfoVehicle : MonoBehaviour
{
    public List<Transform> listPointWave = new List<Transform>();
    public List<DronePosition> listDronePosition = new List<DronePosition>();

    private Dictionary<int, List<Transform>> dicPosBullet = new Dictionary<int, List<Transform>>();

    /// <summary>
    /// Every slot starts the run free.
    /// </summary>
    public void Init(AbsVehicleController vehicleController)
    {
        dicPosBullet.Clear();
        for (int i = 0; i < listDronePosition.Count; i++)
        {
            listDronePosition[i].isBeUsing = false;
        }
    }

    public List<Transform> GetListPosBullet(int waveIndex)
    {
        if (!dicPosBullet.ContainsKey(waveIndex))
        {
            Transform pointWave = listPointWave[waveIndex];
            List<Transform> listPos = new List<Transform>(pointWave.childCount);
            for (int i = 0; i < pointWave.childCount; i++)
            {
                listPos.Add(pointWave.GetChild(i));
            }
            dicPosBullet.Add(waveIndex, listPos);
        }
        return dicPosBullet[waveIndex];
    }

    public int GetDroneNumber()
    {
        int number = 0;
        for (int i = 0; i < listDronePosition.Count; i++)
        {
            if (listDronePosition[i].isBeUsing)
            {
                number++;
            }
        }
        return number;
    }
}
