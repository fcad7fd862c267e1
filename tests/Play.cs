using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static: tests run one at a time, each from a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a user does and plays it; a script's exception fails the test.</summary>
public abstract class Play : IDisposable
{
    protected static void Run(string line) => Assert.True(Host.Play(line), line);

    protected static void Level()
    {
        Host.Start();
        Run("click Canvas PlayGame");
        Run("wait 2");
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static PlayerStats Stats => Get<PlayerStats>("Player");
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static int Count(string entry) => Engine.log.Count(l => l == entry);
    /// <summary>Moves an object there; a body's pending MovePosition is pointed there too.</summary>
    protected static void Put(string name, float x, float y = 1)
    {
        Find(name).transform.position = new Vector3(x, y, 0);
        Find(name).GetComponent<Rigidbody2D>()?.MovePosition(new Vector2(x, y));
    }

    /// <summary>A private field of one of the game's scripts.</summary>
    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    public void Dispose() => Assert.DoesNotContain(Engine.log, l => l.StartsWith("[error]"));
}
