using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Unity player and EasyTouch do for the game here: frames of time, clicks on buttons, tile
/// drags, and a listing of the screen.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30f;

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.quitRequested; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    // The active, clickable Button on the screen named NAME, else the one whose label reads NAME. Only
    // the topmost panel holding such a button takes the click: the last in the hierarchy.
    public static bool Click(string name)
    {
        Button[] buttons = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.enabled && b.interactable && OnScreen(b.transform)).ToArray();
        buttons = buttons.Where(b => Panel(b.transform) == Panel(buttons.Last().transform)).ToArray();
        Button button = buttons.FirstOrDefault(b => b.name == name) ?? buttons.FirstOrDefault(b => Label(b) == name);
        if (button == null)
        {
            Console.WriteLine("No clickable button " + name);
            return false;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return true;
    }

    // As EasyTouch: DragStart, the object moved onto the target's position, DragEnd. Objects are
    // picked by their collider, so one whose BoxCollider2D is disabled is not dragged.
    public static bool Drag(string name, string target)
    {
        GameObject dragged = Find(name);
        GameObject onto = Find(target);
        BoxCollider2D collider = dragged ? dragged.GetComponent<BoxCollider2D>() : null;
        if (!collider || !collider.enabled || !onto)
        {
            Console.WriteLine("Cannot drag " + name + " onto " + target);
            return false;
        }
        dragged.SendMessage("DragStart");
        dragged.transform.position = onto.transform.position;
        dragged.SendMessage("DragEnd");
        return true;
    }

    public static GameObject Find(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(go => go.name == name);
    }

    // Each active Text, Image sprite and Button on the screen, in the order of the hierarchy.
    public static void Show()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(OnScreen))
        {
            Button button = t.GetComponent<Button>();
            Text text = t.GetComponent<Text>();
            Image image = t.GetComponent<Image>();
            string line = (button ? (button.enabled && button.interactable ? " [button]" : " [button, off]") : string.Empty)
                + (text ? " \"" + text.text + "\"" : string.Empty)
                + (image && image.sprite ? " <" + image.sprite.name + ">" : string.Empty);
            if (line.Length > 0)
            {
                Console.WriteLine("  " + t.name + ":" + line);
            }
        }
    }

    // Not scaled to zero, itself or above, and within Screen.width x Screen.height around its root's centre.
    static bool OnScreen(Transform t)
    {
        Vector3 position = t.position;
        for (; t.parent != null; t = t.parent)
        {
            if (t.localScale == Vector3.zero) return false;
        }
        Vector3 offset = position - t.position;
        return t.localScale != Vector3.zero && Math.Abs(offset.x) <= Screen.width / 2f && Math.Abs(offset.y) <= Screen.height / 2f;
    }

    // The object's ancestor right under its root, as a panel under the canvas.
    static Transform Panel(Transform t)
    {
        while (t.parent != null && t.parent.parent != null) t = t.parent;
        return t;
    }

    static string Label(Button button)
    {
        Text label = button.GetComponentInChildren<Text>();
        return label ? label.text : null;
    }
}
