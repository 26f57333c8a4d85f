/*
 * Moves an object onto a map edge once, at Init: left and right mirror a zone transform's x, and
 * top and bottom use Camera.main's orthographic half-height, each plus an offset.
 */
using UnityEngine;

public class DetectPositionSide : MonoBehaviour
{
    [SerializeField]
    private TypeSide typeSide;

    [SerializeField]
    private Vector3 offset;

    [SerializeField]
    private Transform zoneMove;

    private Vector3 pos;

    public void Init()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        pos = base.transform.position;
        switch (typeSide)
        {
            case TypeSide.Left:
                pos.x = -zoneMove.position.x - offset.x;
                break;
            case TypeSide.Right:
                pos.x = zoneMove.position.x + offset.x;
                break;
            case TypeSide.Bottom:
                // With orthographicSize 5 and offset.y 1, Bottom lands at y = -6 and Top at y = 6,
                // while the other axes keep their values.
                pos.y = -Camera.main.orthographicSize - offset.y;
                break;
            case TypeSide.Top:
                pos.y = Camera.main.orthographicSize + offset.y;
                break;
        }

        base.transform.position = pos;
    }
}
