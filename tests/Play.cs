using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene and plays it as the start does: held input, 50 frames a second.</summary>
public abstract class Play
{
    protected Play(int scene = 0)
    {
        GameScene.Register();
        Random.InitState(7);
        Engine.Boot(scene);
    }

    /// <summary>Holds the given "Name=value" axes and buttons, the rest released, for that long, as the start does.</summary>
    protected static void Hold(float seconds, params string[] held) => Program.Hold(seconds, held);

    /// <summary>Pushes the aim stick towards target, as a player aiming at what they see.</summary>
    protected static void AimAt(Transform target)
    {
        Vector3 d = (target.position - Player.position).normalized;
        Hold(0.04f, $"HorizontalOrientation={d.x}", $"VerticalOrientation={d.z}");
    }

    protected static Transform Player => GameScene.player.transform;
    protected static GameManager Manager => GameScene.gameManager;
    protected static int Saw(string note) => Engine.notes.Count(n => n == note);
    protected static string Shown(string name) => GameScene.texts.FirstOrDefault(t => t.gameObject.name == name && t.enabled && t.gameObject.activeInHierarchy)?.text;
    protected static GameObject[] Parts => GameObject.FindGameObjectsWithTag("Atelier");

    /// <summary>Walks from the spawn through the door to the start of a fresh part, at x 10.</summary>
    protected static void WalkToPart() => Hold(2.24f, "Horizontal=1");

    /// <summary>Walks up to the melee enemy of a fresh part, which chases and kills, then waits out the glitch.</summary>
    protected static void Die()
    {
        WalkToPart();
        Hold(0.3f, "Vertical=1");
        Hold(3);
    }
}
