using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's levels through the engine stand-in, as the start does. The game starts at the menu,
// so its sound manager lives through every test.
public abstract class Play
{
    static Play()
    {
        Levels.Register();
        Application.LoadLevel(0);
    }

    protected static void Load(int level)
    {
        Application.LoadLevel(level);
        Sound.played = null;
        Frames(1);
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        Input.held = new(keys);
        for (int i = 0; i < count; i++)
            Application.Frame();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Of<T>(string name) => Find(name).GetComponent<T>();

    protected static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y);

    protected static void Click(string name) => Of<Button>(name).onClick.Invoke();

    protected static AudioSource Sound => Of<AudioSource>("SceneManager");
}
