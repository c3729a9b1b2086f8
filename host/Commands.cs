// The host's commands (see README.md): each stands for what a player, the physics or an animation
// would send to the game.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Splits on spaces, skipping repeats, so the first word picks the command. For click, slide,
    /// drag and send the second word names a scene object, found once before the switch; an unknown
    /// name prints "not found" and ends the command. Example: "drag RightControl 10 -5" sends
    /// RightControl OnDrag with (10, -5).
    /// </summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        GameObject target = null;
        if (w.Length > 1 && (w[0] == "click" || w[0] == "slide" || w[0] == "drag" || w[0] == "send"))
        {
            target = GameObject.Find(w[1]);
            if (target == null)
            {
                Console.WriteLine(w[1] + " not found");
                return;
            }
        }
        switch (w[0])
        {
            case "click":
                var box = target.GetComponent<BoxCollider>();
                // A disabled BoxCollider refuses the click, matching the "off" that Show prints;
                // an object without a collider still gets OnClick, and no error arises if nothing
                // handles it.
                if (box != null && !box.enabled) Console.WriteLine(w[1] + " can't be clicked");
                else target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                break;
            case "key":
                // Enum.Parse wants the KeyCode member name as typed, such as Escape; two frames
                // run after the press.
                Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Engine.Step();
                Engine.Step();
                break;
            case "slide":
                target.GetComponent<UISlider>().sliderValue = Number(w[2]);
                break;
            case "drag":
                target.SendMessage("OnDrag", new Vector2(Number(w[2]), Number(w[3])));
                break;
            case "send":
                // An optional fourth word is passed as a float; with three words the method gets
                // null.
                target.SendMessage(w[2], w.Length > 3 ? (object)Number(w[3]) : null);
                break;
            case "bomb":
                // Scenes.bomb is set only once the Sea scene is built; the copy appears at height
                // 5.
                UnityEngine.Object.Instantiate(Scenes.bomb, new Vector3(Number(w[1]), 5, Number(w[2])), Quaternion.identity);
                break;
            case "wait":
                Engine.Run(Number(w[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Invariant culture reads "0.5" the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // What a player would see: the scene, its widgets, and the fighters with their places.
    static void Show()
    {
        Console.WriteLine("scene " + Engine.sceneName);
        foreach (var go in Engine.SceneObjects())
        {
            string name = go.name;
            bool clickable = false;
            foreach (var c in go.components)
            {
                if (c is UILabel label && label.enabled) Console.WriteLine(name + " label \"" + label.text + "\"");
                else if (c is UISprite sprite && sprite.enabled) Console.WriteLine(name + " sprite " + sprite.spriteName);
                else if (c is UISlider slider) Console.WriteLine(name + " slider " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
                else if (c is UIButtonSound || c is MonoBehaviour && c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) clickable = true;
            }
            var box = go.GetComponent<BoxCollider>();
            if (clickable && box != null) Console.WriteLine(name + " button" + (box.enabled ? "" : " off"));
            if (go.tag == "AEnemy" || go.tag == "friend") Console.WriteLine(name + " at " + go.transform.position);
            if (go.tag == "Player") Console.WriteLine(name + " at " + go.transform.position + " health " + go.GetComponent<PlayerHealth>().health);
        }
    }
}
