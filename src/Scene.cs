using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds what the Unity scene held and sets it going. One GameObject per component
/// class; each public field of a component type points at that one instance; each engine object
/// field gets a blank object named after it (GameObjects start hidden, as panels do); each array
/// gets its length from scene.txt ("Class.field length" a line, others are empty as Unity leaves
/// them); strings start empty. Converter and UnityAnalytic wake first, the rest after, then the
/// first frame runs Start.
/// </summary>
public static class Scene
{
    public static Dictionary<Type, MonoBehaviour> Components { get; private set; }

    public static T Get<T>() where T : MonoBehaviour
    {
        return (T)Components[typeof(T)];
    }

    public static void Load()
    {
        PlayerLoop.NewScene();
        var lengths = new Dictionary<string, int>();
        using (var reader = new StreamReader(typeof(Scene).Assembly.GetManifestResourceStream("scene.txt")))
        {
            foreach (var line in reader.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var parts = line.Split(' ');
                lengths[parts[0]] = int.Parse(parts[1]);
            }
        }

        Components = typeof(Scene).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract)
            .OrderBy(t => t.Name)
            .ToDictionary(t => t, t => (MonoBehaviour)new GameObject(t.Name).AddComponent(t));

        foreach (var component in Components.Values)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Fill(component, field, lengths);
            }
        }
        Get<UIManager>().cashCounter = Get<CashCounter>().gameObject;
        // The consent's accept button waits for the tick; the first four planets are always shown.
        Get<Homebase>().gdprAcceptButton.interactable = false;
        for (int i = 0; i < 4; i++)
        {
            Get<UIManager>().planetObject[i].SetActive(true);
            Get<UIManager>().planetUnlockPriceObject[i].SetActive(true);
        }

        var first = new MonoBehaviour[] { Get<Converter>(), Get<UnityAnalytic>() };
        PlayerLoop.Awake(first.Concat(Components.Values.Except(first)));
        PlayerLoop.Frame(0f);
    }

    private static void Fill(MonoBehaviour component, FieldInfo field, Dictionary<string, int> lengths)
    {
        var type = field.FieldType;
        if (field.IsInitOnly || field.GetValue(component) != null)
        {
            return;
        }
        if (Components.TryGetValue(type, out var link))
        {
            field.SetValue(component, link);
        }
        else if (type.IsArray && type.GetArrayRank() == 1)
        {
            lengths.TryGetValue(component.GetType().Name + "." + field.Name, out int length);
            var array = Array.CreateInstance(type.GetElementType(), length);
            for (int i = 0; i < length; i++)
            {
                array.SetValue(Blank(type.GetElementType(), field.Name + "[" + i + "]"), i);
            }
            field.SetValue(component, array);
        }
        else
        {
            field.SetValue(component, Blank(type, field.Name));
        }
    }

    private static object Blank(Type type, string name)
    {
        if (type == typeof(string))
        {
            return "";
        }
        if (!type.IsSubclassOf(typeof(UnityEngine.Object)) || Components.ContainsKey(type))
        {
            return null;
        }
        var blank = (UnityEngine.Object)Activator.CreateInstance(type);
        blank.name = name;
        if (blank is GameObject gameObject)
        {
            gameObject.SetActive(false);
        }
        return blank;
    }
}
