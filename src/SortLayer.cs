/*
 * Sets the sorting layer or sorting order on every Renderer under this object, including its own,
 * so a composite sprite moves between layers as one.
 */
using UnityEngine;

public class SortLayer : MonoBehaviour
{

    /// <summary>
    /// Filled on the first call of any method and never refreshed, so renderers added later, or
    /// inactive at that first call, are not affected.
    /// </summary>
    Renderer[] srIcon;

    public virtual void ChangeNameLayer(string layer)
    {
        if (srIcon == null)
        {
            srIcon = gameObject.GetComponentsInChildren<Renderer>();
        }
        for (int i = 0; i < srIcon.Length; i++)
        {
            srIcon[i].sortingLayerName = layer;
        }
    }

    public virtual void ChangeOrderLayer(int order)
    {
        if (srIcon == null)
        {
            srIcon = gameObject.GetComponentsInChildren<Renderer>();
        }
        for (int i = 0; i < srIcon.Length; i++)
        {
            // Gives every renderer the same order and drops any offsets between them.
            srIcon[i].sortingOrder = order;
        }
    }  
    
    public virtual void IncreaseOrderLayer(int step)
    {
        if (srIcon == null)
        {
            srIcon = gameObject.GetComponentsInChildren<Renderer>();
        }
        for (int i = 0; i < srIcon.Length; i++)
        {
            // A relative shift keeps the offsets between renderers: orders 2 and 5 with step 10
            // become 12 and 15.
            srIcon[i].sortingOrder += step;
        }
    }  
    
    public virtual void DecreaseOrderLayer(int step)
    {
        if (srIcon == null)
        {
            srIcon = gameObject.GetComponentsInChildren<Renderer>();
        }
        for (int i = 0; i < srIcon.Length; i++)
        {
            srIcon[i].sortingOrder -= step;
        }
    }
}
