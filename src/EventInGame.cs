/*
 * Declares callback signatures for game events, plus a finger-position callback and an init flag.
 */
using UnityEngine;

public class EventInGame : MonoBehaviour
{
    public delegate void SendRequire();
    public delegate void SendInt(int number);
    public delegate void SendFloat(float quantity);
    public delegate void SendTowInt(int number, int number2);
    public delegate void SendVector3(Vector3 pos);

    public SendVector3 sendPosFinger;
    public bool isInit;

    public void Init()
    {
        isInit = true;
    }
}
