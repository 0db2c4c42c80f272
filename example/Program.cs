// The host's part: builds the three scenes by build index, as their scene files would, and runs frames of 0.1 s
// with the keys that each line of standard input holds ("FRAMES [KEY ...]"; a blank line is one frame).
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static MonoBehaviour scene;

    private static void Main()
    {
        Load(0);
        while (Application.isPlaying && System.Console.ReadLine() is string line)
        {
            var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            Frames(words.Length == 0 ? 1 : int.Parse(words[0]), words.Skip(1).Select(System.Enum.Parse<KeyCode>).ToArray());
        }
    }

    /// <summary>Runs frames until Application.Quit; a scene that LoadScene asks for replaces the running one after its frame.</summary>
    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count && Application.isPlaying; i++)
        {
            scene.Frame(keys);
            if (SceneManager.loading is int index) Load(index);
        }
    }

    public static MonoBehaviour Load(int index)
    {
        SceneManager.loading = null;
        Time.timeSinceLevelLoad = 0;
        Time.deltaTime = 0.1f;
        return scene = index switch
        {
            0 => Build<Menu>(("gameScene", 1), ("transitionTime", 1f)),
            1 => Build<GameManager>(("acceleration", 0.5f), ("speeds", new float[] { 1, 2, 3, 4, 5 }),
                ("timeBetweenAcceleration", 2f), ("engineTone", new Vector2(0.8f, 1.6f)), ("criticalSpeed", 4.5f),
                ("lostControlTime", 3f), ("deathTime", 2f), ("deathScene", 2),
                ("musicPart", Enumerable.Range(0, 5).Select(i => new AudioSource { name = "musicPart" + i, volume = i == 0 ? 1 : 0 }).ToArray())),
            _ => Build<Exit>(("timeToExit", 2f)),
        };
    }

    /// <summary>Creates every engine object that a serialized field refers to, named after the field, then sets the scene's values.</summary>
    private static T Build<T>(params (string field, object value)[] values) where T : MonoBehaviour, new()
    {
        var behaviour = new T { name = typeof(T).Name };
        foreach (var field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            if (field.IsDefined(typeof(SerializeField)) && field.FieldType.IsSubclassOf(typeof(Object)))
            {
                var created = (Object)System.Activator.CreateInstance(field.FieldType);
                created.name = field.Name;
                field.SetValue(behaviour, created);
            }
        }
        foreach (var (field, value) in values) typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(behaviour, value);
        return behaviour;
    }
}
