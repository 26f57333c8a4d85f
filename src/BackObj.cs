/*
 * Sits on a popup root and closes it: through closeBtn, through DoOff, or through the back key
 * while it is the topmost open popup and allowBack is set. Closing deactivates the popup and then
 * raises delegateOnThisPopUpHide. In a scene run by a BaseScene the back key reaches the popups
 * through BaseScene.Update; elsewhere each popup reads the key itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackObj : MonoBehaviour
{
    public bool allowBack = true;
    public Button closeBtn;
    public Action delegateOnThisPopUpHide;

    private static List<BackObj> listShowing = new List<BackObj>();

    private void Awake()
    {
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(DoOff);
        }
    }

    private void OnEnable()
    {
        listShowing.Remove(this);
        listShowing.Add(this);
    }

    private void OnDisable()
    {
        listShowing.Remove(this);
    }

    private void Update()
    {
        if (BaseScene.current != null)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape) && GetTopShowing() == this)
        {
            OnBack();
        }
    }

    public void DoOff()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Kept before hiding, because handlers may unsubscribe in their OnDisable.
        Action onHide = delegateOnThisPopUpHide;
        gameObject.SetActive(false);
        if (onHide != null)
        {
            onHide();
        }
    }

    private void OnBack()
    {
        if (!allowBack)
        {
            return;
        }
        AudioAssistant.Shot("UI_OK_Back");
        DoOff();
    }

    /// <summary>
    /// Passes the back key to the topmost open popup; false when no popup is open.
    /// </summary>
    public static bool BackTopShowing()
    {
        BackObj top = GetTopShowing();
        if (top == null)
        {
            return false;
        }
        top.OnBack();
        return true;
    }

    private static BackObj GetTopShowing()
    {
        for (int i = listShowing.Count - 1; i >= 0; i--)
        {
            if (listShowing[i] != null && listShowing[i].gameObject.activeInHierarchy)
            {
                return listShowing[i];
            }
        }
        return null;
    }
}
