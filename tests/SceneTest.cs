using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in a new main scene, built as the example builds it, with what it prints kept.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        MainScene.Build();
    }

    protected static void Frames(float seconds = EngineHost.frameTime) => EngineHost.Run(seconds);
}
