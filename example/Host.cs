// The start: does the Unity player's part. It makes the objects that the first scene would hold,
// builds each scene's objects in code when the scene loads, runs frames and reads typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>A new launch: the persistent objects, then the Menu scene.</summary>
    public static void Boot()
    {
        Engine.Reset();
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        new GameObject("Shop", typeof(Shop));
        new GameObject("MusicBase", typeof(MusicBase));
        SoundBase sound = new GameObject("SoundBase").AddComponent<SoundBase>();
        sound.Lose = new AudioClip { name = "Lose" };
        sound.Click = new AudioClip { name = "Click" };
        Load("Menu");
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "load": Load(words[1]); break;
                case "wait": Frames((int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60)); break;
                case "call": Call(words[1], words.Skip(2).ToArray()); break;
                case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "hit": Engine.objects.First(o => o.name == words[1] && o.activeInHierarchy).SendMessage("OnTriggerEnter2D", null); break;
                case "set": Set(words[1], words.Skip(2).ToArray()); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>Loads as SceneManager.LoadScene does, and runs frames until the scene's behaviours have started.</summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(3);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    static Type TypeNamed(string name)
    {
        return new[] { typeof(Shop).Assembly, typeof(Engine).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.Name == name);
    }

    /// <summary>A tap on the button wired to the method of the scene's component.</summary>
    static void Call(string path, string[] args)
    {
        string[] names = path.Split('.');
        Type type = TypeNamed(names[0]);
        MethodInfo method = type.GetMethod(names[1]);
        object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(Object.FindObjectOfType(type), BindingFlags.DoNotWrapExceptions, null, values, null);
    }

    /// <summary>A value that the rest of the game hands these scripts, walked from a static member.</summary>
    static void Set(string path, string[] values)
    {
        string[] names = path.Split('.');
        if (names[0] == "Shop")
        {
            Console.WriteLine("refused: purchases stay unpaid");
            return;
        }
        Type type = TypeNamed(names[0]);
        object target = null;
        for (int i = 1; i < names.Length; i++)
        {
            MemberInfo member = type.GetMember(names[i]).First();
            object value = member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
            if (i < names.Length - 1)
            {
                target = value;
                type = target.GetType();
            }
            else if (values.Length == 2)
            {
                ((IDictionary)value)[values[0]] = int.Parse(values[1]);
            }
            else if (member is FieldInfo field)
            {
                field.SetValue(target, Convert.ChangeType(values[0], field.FieldType, CultureInfo.InvariantCulture));
            }
            else
            {
                PropertyInfo property = (PropertyInfo)member;
                property.SetValue(target, Convert.ChangeType(values[0], property.PropertyType, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>Prints each active object of the scene and what it shows.</summary>
    static void Show()
    {
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && !o.kept))
        {
            List<string> parts = new List<string> { o.name };
            if (o.transform.position.ToString() != Vector3.zero.ToString()) parts.Add("at " + o.transform.position);
            if (o.transform.localScale.ToString() != Vector3.one.ToString()) parts.Add("scale " + o.transform.localScale);
            Text text = o.GetComponent<Text>();
            if (text != null && text.enabled) parts.Add("\"" + text.text + "\"");
            Image image = o.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                parts.Add((image.sprite == null ? "image" : image.sprite.name) + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + " " + image.color);
            }
            Button button = o.GetComponent<Button>();
            if (button != null) parts.Add(button.interactable ? "interactable" : "not interactable");
            Renderer renderer = o.GetComponent<Renderer>();
            if (renderer != null) parts.Add("colour " + renderer.material.color);
            Console.WriteLine("  " + string.Join("  ", parts));
        }
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "Game") BuildGame();
        else if (scene.name == "Tutorial") BuildTutorial();
        else if (scene.name == "Win" || scene.name == "Lose") BuildEndGame();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name, typeof(RectTransform));
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>Gives each empty public field holding an object or a UI element one of its own, named after the field.</summary>
    static T Wire<T>(T component) where T : Component
    {
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(component) == null))
        {
            if (field.FieldType == typeof(GameObject)) field.SetValue(component, Obj(field.Name));
            else if (typeof(Behaviour).IsAssignableFrom(field.FieldType)) field.SetValue(component, Obj(field.Name).AddComponent(field.FieldType));
        }
        return component;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static void BuildGame()
    {
        Add<Player>("Player");
        GameplayUI ui = Wire(Add<GameplayUI>("GameplayUI"));
        ui.listIcon = new[] { Art("icon0"), Art("icon1"), Art("icon2"), Art("icon3") };
        ui.itemTime.gameObject.SetActive(false);
        ui.itemIcon.gameObject.SetActive(false);
        GameEffect effect = Wire(Add<GameEffect>("GameEffect"));
        effect.giatSet.SetActive(false);
        effect.nhay.SetActive(false);
        new GameObject("Alien", typeof(Collider2D), typeof(AlienHullHit));
        PoolCloud pool = Add<PoolCloud>("PoolCloud");
        pool.clouds.Add(Obj("cloud1", pool.gameObject));
        pool.clouds.Add(Obj("cloud2", pool.gameObject));
        Add<Wingman>("Wingman");
        Wire(Add<UIManager>("UIManager")).ChuyenCanh.SetActive(false);
        Add<WaveChuyenCanh>("WaveChuyenCanh");
    }

    static void BuildTutorial()
    {
        Tutorio tutorio = Wire(Add<Tutorio>("Tutorio"));
        tutorio.gameObject.AddComponent<Animator>();
        tutorio.strings = new[] { "Move" };
        tutorio.delayTime = 0.1f;
        tutorio.checkOut = true;
        ItemTutorio carousel = Add<ItemTutorio>("ItemTutorio");
        for (int i = 1; i <= 3; i++) carousel.items.Add(Obj("item" + i, carousel.gameObject, i == 1));
    }

    static void BuildEndGame()
    {
        new GameObject("Main Camera", typeof(Camera));
        EndGameUI end = Wire(Add<EndGameUI>("EndGameUI"));
        end.allStars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            end.allStars[i] = Add<Image>("allStars" + i, end.starsGameObject);
            end.allStars[i].sprite = Art("star");
            end.allStars[i].enabled = false;
        }
        end.particleStarVictory.SetActive(false);
        end.x2Star.gameObject.SetActive(false);
        end.scorex2Star.transform.parent = end.x2Star.transform;
    }
}
