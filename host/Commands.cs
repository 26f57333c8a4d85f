// The typed commands that stand in for the touch screen and the back key (README.md).
using System;
using Object = UnityEngine.Object;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class Commands
{
    readonly TextWriter output;
    Vector3 finger;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    // Runs one command line; false once the player quits.
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap": Tap(rest); break;
            case "type": TypeText(rest); break;
            case "touch": finger = Point(rest); Input.SetPointer(finger, true); Engine.Step(); break;
            case "drag": finger = Point(rest); Input.SetPointer(finger, true); Engine.Step(); break;
            case "release": Input.SetPointer(finger, false); Engine.Step(); break;
            case "back": Input.PressKey(KeyCode.Escape); Engine.Step(); break;
            case "wait": Engine.Run(rest.Length > 0 ? float.Parse(rest, CultureInfo.InvariantCulture) : 1f); break;
            case "show": output.Write(Show()); break;
            case "quit": return false;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
        return !Engine.QuitRequested;
    }

    static Vector3 Point(string text)
    {
        string[] xy = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
    }

    void Tap(string path)
    {
        foreach (Selectable selectable in Object.FindObjectsOfType<Selectable>())
        {
            bool answers;
            if (PathOf(selectable.transform) != path || !Reached(selectable, out answers))
                continue;
            if (!answers)
                output.WriteLine("not interactable: " + path);
            else
            {
                // As the player does, a script's exception is logged and the game goes on.
                try
                {
                    if (selectable is Button button)
                        button.onClick.Invoke();
                    else if (selectable is Toggle toggle)
                        toggle.isOn = !toggle.isOn;
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
            Engine.Step();
            return;
        }
        output.WriteLine("no button at " + path);
    }

    // Whether a touch lands on it: it is on the screen (`show` prints it), its image takes raycasts
    // and no CanvasGroup above lets touches through; `answers` if it and those groups are interactable.
    static bool Reached(Selectable selectable, out bool answers)
    {
        Image image = selectable.GetComponent<Image>();
        bool onCanvas = false;
        answers = selectable.interactable;
        for (Transform up = selectable.transform; up != null; up = up.parent)
        {
            CanvasGroup group = up.GetComponent<CanvasGroup>();
            if (!OnScreen(up) || (group != null && !group.blocksRaycasts))
                return false;
            answers &= group == null || group.interactable;
            onCanvas |= up.GetComponent<Canvas>() != null;
        }
        return onCanvas && (image == null || image.raycastTarget);
    }

    // Types the text into the InputField at the path (or a number into the Slider there) and ends the edit.
    void TypeText(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string path = words.Length > 0 ? words[0] : "", text = words.Length > 1 ? words[1] : "";
        foreach (Selectable selectable in Object.FindObjectsOfType<Selectable>())
        {
            if (PathOf(selectable.transform) != path || !(selectable is InputField || selectable is Slider) || !Reached(selectable, out _))
                continue;
            try
            {
                if (selectable is InputField field)
                {
                    field.text = text;
                    field.onEndEdit.Invoke(field.text);
                }
                else
                    ((Slider)selectable).value = float.Parse(text, CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
            Engine.Step();
            return;
        }
        output.WriteLine("no input field at " + path);
    }

    // Siblings of one name (list elements) are told apart by their place among them: "Name[1]".
    public static string PathOf(Transform transform)
    {
        if (transform.parent == null)
            return transform.name;
        int same = 0, place = 0;
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            Transform sibling = transform.parent.GetChild(i);
            if (sibling == transform)
                place = same;
            if (sibling.name == transform.name)
                same++;
        }
        return PathOf(transform.parent) + "/" + transform.name + (same > 1 ? "[" + place + "]" : "");
    }

    // The active canvases' texts, bars, badges and buttons, by path.
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
        {
            Transform parent = canvas.transform.parent;
            while (parent != null && parent.GetComponent<Canvas>() == null)
                parent = parent.parent;
            if (canvas.enabled && parent == null)
                ShowTree(canvas.transform, text);
        }
        return text.ToString();
    }

    // What is on the screen: no inactive object, hidden canvas, transparent group, nor a page of a
    // paged scroll view other than its current one.
    static bool OnScreen(Transform transform)
    {
        if (!transform.gameObject.activeInHierarchy)
            return false;
        Canvas canvas = transform.GetComponent<Canvas>();
        CanvasGroup group = transform.GetComponent<CanvasGroup>();
        if ((canvas != null && !canvas.enabled) || (group != null && group.alpha <= 0))
            return false;
        for (Transform up = transform.parent; up != null && (up == transform.parent || up == transform.parent.parent); up = up.parent)
        {
            HorizontalScrollSnap pages = up.GetComponent<HorizontalScrollSnap>();
            ScrollRect scroll = up.GetComponent<ScrollRect>();
            if (pages != null && (scroll != null && scroll.content != null ? scroll.content : up) == transform.parent
                && transform.GetSiblingIndex() != pages.CurrentPage)
                return false;
        }
        return true;
    }

    static void ShowTree(Transform transform, StringBuilder text)
    {
        if (!OnScreen(transform))
            return;
        Text label = transform.GetComponent<Text>();
        TMPro.TextMeshProUGUI labelPro = transform.GetComponent<TMPro.TextMeshProUGUI>();
        string shown = label != null ? label.text : labelPro != null ? labelPro.text : null;
        if (!string.IsNullOrEmpty(shown))
            text.AppendLine(PathOf(transform) + ": " + shown.Replace("\n", " "));
        // A bar (an image the scene makes "Filled") prints its fill; a badge, the number its sprite stands for.
        Image bar = transform.GetComponent<Image>();
        if (bar != null && bar.type == Image.Type.Filled)
            text.AppendLine(PathOf(transform) + ": " + Mathf.RoundToInt(bar.fillAmount * 100f) + "%");
        int number = bar != null && bar.sprite != null ? Array.IndexOf(DataController.instance.dataResource.listSpriteNumberNofitication, bar.sprite) : -1;
        if (number >= 0)
            text.AppendLine(PathOf(transform) + ": " + number);
        Selectable selectable = transform.GetComponent<Selectable>();
        if (selectable != null)
            text.AppendLine("[" + PathOf(transform) + "]" + (selectable.interactable ? "" : " (off)"));
        for (int i = 0; i < transform.childCount; i++)
            ShowTree(transform.GetChild(i), text);
    }
}
