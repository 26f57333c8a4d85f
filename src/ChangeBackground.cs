/*
 * A scrolling background with no behaviour of its own beyond ScrollBackground.
 */
using UnityEngine;

public class ChangeBackground : ScrollBackground
{
}
