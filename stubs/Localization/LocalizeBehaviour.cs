// Stand-in for the localization plugin (global LocalizeBehaviour): a component that refreshes its
// texts when told the language changed.
using UnityEngine;

public class LocalizeBehaviour : MonoBehaviour
{
    public virtual void OnLocalize()
    {
    }
}
