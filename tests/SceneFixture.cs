using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// GiiUI binds to the controller at its first use, so the one scene is built before any test runs
public class SceneFixture : Scene
{
    public SceneFixture()
    {
        // Cells 0..3 x 0..2, without 2_2
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllLines(Path.Combine(folder, "catalog.txt"),
            from x in Enumerable.Range(0, 4) from z in Enumerable.Range(0, 3) where x != 2 || z != 2
            select $"map/chunk_{x}_{z} {x * 100} {z * 100} 100");
        GiiSystem.GiiAvatarsManager.getInstance().ServerUrl = new Uri(folder).AbsoluteUri;
    }
}

[CollectionDefinition("Scene")]
public class SceneCollection : ICollectionFixture<SceneFixture> { }
