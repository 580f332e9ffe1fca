// Helpers the scene builders use in place of the Unity editor: objects, UI elements, blank art, and
// a filler that gives every reference field a builder left empty a blank placeholder named after
// the field (missing art is a blank placeholder), as Unity's serializer gives empty strings and
// arrays. Collider and Rigidbody fields are left to the code, which finds its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    static readonly List<GameObject> made = new List<GameObject>();

    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        made.Add(go);
        return go;
    }

    public static GameObject Go(string name, GameObject parent, bool active = true) => Go(name, parent?.transform, active);

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Go(name, parent, active).AddComponent<T>();

    /// <summary>A UI element: its object has a RectTransform.</summary>
    public static T Ui<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        GameObject go = Go(name, parent, active);
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        Text t = Ui<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>Registers a prefab whose build keeps apart from the scene being built around it.</summary>
    public static void Prefab(string name, Func<GameObject> build) => Engine.Prefab(name, () =>
    {
        var outer = made.ToList();
        made.Clear();
        try { return build(); }
        finally
        {
            made.Clear();
            made.AddRange(outer);
        }
    });

    /// <summary>Fills the empty reference fields of every project behaviour built since the last call.</summary>
    public static void FillAll()
    {
        foreach (GameObject go in made.ToList())
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                Fill(mb, go);
        made.Clear();
    }

    static bool IsEngine(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "Photon");

    static void Fill(object target, GameObject holder)
    {
        for (Type t = target.GetType(); t != null && t != typeof(object) && !IsEngine(t); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                object value = f.GetValue(target);
                Type ft = f.FieldType;
                if (value is UnityEngine.Object o ? (bool)o : value != null)
                {
                    if (!(value is UnityEngine.Object) && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false)) Fill(value, holder);
                    continue;
                }
                object blank = Blank(ft, f.Name, holder);
                if (blank != null) f.SetValue(target, blank);
            }
    }

    static object Blank(Type ft, string name, GameObject holder)
    {
        if (ft == typeof(string)) return "";
        if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
        if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
        if (ft == typeof(GameObject)) return Go(name, holder);
        if (typeof(Component).IsAssignableFrom(ft))
        {
            if (!IsEngine(ft) || ft.IsAbstract || typeof(Collider).IsAssignableFrom(ft) || ft == typeof(Rigidbody)) return null;
            GameObject go = Go(name, holder);
            if (typeof(Graphic).IsAssignableFrom(ft) || typeof(Selectable).IsAssignableFrom(ft)) go.AddComponent<RectTransform>();
            return go.AddComponent(ft);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
        {
            if (ft.IsAbstract) return null;
            var art = (UnityEngine.Object)Activator.CreateInstance(ft);
            art.name = name;
            return art;
        }
        if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft))
        {
            object blank = Activator.CreateInstance(ft, true);
            Fill(blank, holder);
            return blank;
        }
        return null;
    }
}
