// The start: plays the engine's part for the game's scripts. It builds the menu or the game scene,
// then reads one command a line from standard input (see README) and runs frames with the engine
// stand-in's frame loop.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument the empty name matches neither scene, so the usage line is printed and
        // the exit code is 1.
        string scene = args.Length > 0 ? args[0] : "";
        // This comes before building, since each new GameObject adds itself to Host.s_objects as
        // it is made.
        Host.Reset();
        if (scene == "menu")
            Scenes.Menu();
        else if (scene == "game")
            Scenes.Game();
        else
        {
            Console.WriteLine("usage: Example menu|game, then commands on standard input");
            return 1;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Runs of spaces are ignored; a blank line gives no words and is reported as not a
                // command.
                if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                    Console.WriteLine("Not a command: " + line);
            }
            catch (Exception e)
            {
                // A failing command only prints its message and the loop goes on. Exceptions from
                // methods called by Send come wrapped in TargetInvocationException, so the inner
                // one's message is shown.
                Console.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
        return 0;
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static bool Run(string[] words)
    {
        string command = words.Length > 0 ? words[0] : "";
        if (command == "frames" && words.Length == 2)
            Host.Run(int.Parse(words[1]));
        else if (command == "key" && words.Length == 2 && words[1] == "escape")
            Host.PressKey(KeyCode.Escape);
        else if (command == "tap" && words.Length == 3)
            Host.Tap(new Vector3(Number(words[1]), Number(words[2]), 0));
        else if (command == "send" && words.Length >= 3)
            Send(words[1], words[2], words[3..]);
        else if (command == "show" && words.Length == 1)
            Show();
        else
            return false;
        return true;
    }

    /// <summary>
    /// Calls the public method of that name on the object's components, as SendMessage would, and
    /// prints what it returns.
    /// </summary>
    static void Send(string objectName, string methodName, string[] arguments)
    {
        GameObject target = GameObject.Find(objectName);
        bool called = false;
        foreach (Component component in target == null ? new Component[0] : target.GetComponents<Component>())
        {
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Methods are matched by name and argument count only, and every match on every
                // component is called, not just the first.
                if (method.Name != methodName || parameters.Length != arguments.Length)
                    continue;
                object[] values = new object[arguments.Length];
                for (int i = 0; i < values.Length; i++)
                    values[i] = Convert.ChangeType(arguments[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                object result = method.Invoke(method.IsStatic ? null : component, values);
                if (method.ReturnType != typeof(void))
                    Console.WriteLine(result);
                called = true;
            }
        }
        if (!called)
            Console.WriteLine("No method " + methodName + " with " + arguments.Length + " arguments on an active " + objectName);
    }

    /// <summary>
    /// Prints each active object that can be seen or tapped, the texts, and the sounds.
    /// </summary>
    static void Show()
    {
        foreach (GameObject o in Host.Scene())
        {
            Renderer renderer = o.renderer;
            TextMesh text = o.GetComponent<TextMesh>();
            bool tappable = o.GetComponent<Collider>() != null && o.tag == "Button";
            if (!(renderer != null && renderer.isVisible) && !tappable && text == null && o.audio == null)
                continue;
            Vector3 p = o.transform.position;
            // At most two decimals are printed: 4.5 prints 4.5, 0 prints 0, -1.333 prints -1.33.
            string line = o.name + " " + o.tag + " " + p.x.ToString("0.##", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.##", CultureInfo.InvariantCulture);
            if (text != null)
                line += " \"" + text.text + "\"";
            if (renderer != null && renderer.sharedMaterial.mainTexture != null)
                line += " texture " + renderer.sharedMaterial.mainTexture.name;
            if (o.audio != null)
                line += o.audio.isPlaying ? " playing" : " silent";
            Console.WriteLine(line);
        }
    }
}
