/*
 * Runs map and UI checks on the one SceneFixture shared through the "Scene" collection, so state
 * one test leaves, such as loaded chunks, volumes and button states, is what the next one sees.
 * Map tests place the player, run EngineStandIn frames until the streaming manager's loads finish,
 * and judge loading by finding chunk objects by address name. UI tests call the GiiUI singleton
 * and read back the fixture's buttons, texts, sources and whiteout.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[Collection("Scene")]
public class MapTests
{
    private readonly SceneFixture scene;

    public MapTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    /// <summary>
    /// Find sees only active objects in the live list, matched by exact name; a released chunk has
    /// been removed from that list, so it reads as not loaded.
    /// </summary>
    private static bool Loaded(int x, int z) => GameObject.Find($"map/chunk_{x}_{z}") != null;

    // Loads finish one a frame, so a pass over 3 x 3 cells is over within 10 frames
    private static void Frames()
    {
        for (int frame = 0; frame < 10; frame++) EngineStandIn.Frame();
    }

    private void LoadAround(Vector3 position)
    {
        scene.Player.transform.position = position;
        // This frame runs Start on every behaviour not yet started, the map's included, before
        // LoadChunk is called.
        EngineStandIn.Frame();
        var load = scene.Map.LoadChunk();
        Frames();
        Assert.True(load.IsCompletedSuccessfully);
    }

    [Fact]
    public void LoadChunkLoadsTheCatalogsCellsAroundThePlayer()
    {
        LoadAround(new Vector3(150, 0, 150));

        // Catalog cells are 100 wide, so (150, 150) lies in cell (1, 1) and its neighbourhood
        // spans 0..2 on both axes. Only (2, 2) is absent from the catalog, and (3, 1) lies outside
        // the neighbourhood.
        for (int x = 0; x <= 2; x++)
            for (int z = 0; z <= 2; z++)
                Assert.Equal(x != 2 || z != 2, Loaded(x, z));
        Assert.False(Loaded(3, 1));
        // The caption keeps the last text the pass set, naming cell 2-2, while the panel is hidden
        // again.
        Assert.Equal("Load\r\nChunk\r\n(2-2)", scene.ProgressText.text);
        Assert.False(scene.ProgressPanel.activeSelf);
    }

    [Fact]
    public void CrossingCellsLoadsAndReleasesThenUnloadChunkReleasesAll()
    {
        LoadAround(new Vector3(150, 0, 150));

        // Moving into cell (3, 1) makes the neighbourhood x 2..4, of which x 4 is not in the
        // catalog, and x 0..1 fall out of it.
        scene.Player.transform.position = new Vector3(350, 0, 150);
        Frames();
        Assert.True(Loaded(3, 0) && Loaded(3, 2) && Loaded(2, 1));
        Assert.False(Loaded(0, 1) || Loaded(1, 1));
        // A released cell loads again when the player comes back
        scene.Player.transform.position = new Vector3(150, 0, 150);
        Frames();
        Assert.True(Loaded(0, 1) && Loaded(1, 1));
        Assert.False(Loaded(3, 1));

        // The player turns back while the pass for cell (3, 1) still awaits its first load. That
        // pass, ending last, keeps what cell (1, 1) needs.
        scene.Player.transform.position = new Vector3(350, 0, 150);
        EngineStandIn.Frame();
        scene.Player.transform.position = new Vector3(150, 0, 150);
        Frames();
        Assert.True(Loaded(0, 1) && Loaded(1, 1));
        // Nothing of column 3 may remain, whatever that overtaken pass loaded before it ended.
        Assert.False(Loaded(3, 0) || Loaded(3, 1) || Loaded(3, 2));

        // Checked with no frame in between, so the chunks must be gone as soon as UnloadChunk
        // returns.
        scene.Map.UnloadChunk();
        Assert.False(Loaded(0, 1) || Loaded(1, 1) || Loaded(2, 1));
    }

    [Fact]
    public void NavMeshBakesOnlyReadableGroundAndTerrain()
    {
        var baker = new GameObject("Baker").AddComponent<GiiNavMeshSurfaceManager>();
        var chunk = new GameObject("Chunk");
        // Distinct vertex counts, so only ground (3) and terrain (4 corners) add up to 7
        Scene.Child("Ground", chunk).AddComponent<MeshFilter>().sharedMesh = Mesh(3, true);
        var water = Scene.Child("Water", chunk);
        // NameToLayer gives 4 here, and the water mesh's 5 vertices must stay out of the count.
        water.layer = LayerMask.NameToLayer("Water");
        water.AddComponent<MeshFilter>().sharedMesh = Mesh(5, true);
        Scene.Child("Unreadable", chunk).AddComponent<MeshFilter>().sharedMesh = Mesh(6, false);
        Scene.Child("Terrain", chunk).AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(100, 0, 100) };
        EngineStandIn.Frame();
        // Counts are taken relative to this, since map chunks and other tests may already have
        // added to the navmesh.
        int before = NavMesh.CalculateTriangulation().vertices.Length;

        baker.RegistTarget(chunk);
        EngineStandIn.Frame();
        Assert.Equal(before + 7, NavMesh.CalculateTriangulation().vertices.Length);

        baker.RemoveTarget(chunk);
        EngineStandIn.Frame();
        Assert.Equal(before, NavMesh.CalculateTriangulation().vertices.Length);
        // Destroyed because the scene is shared: left live, these objects would be found by later
        // tests.
        Object.Destroy(baker.gameObject);
        Object.Destroy(chunk);
    }

    private static Mesh Mesh(int vertexCount, bool readable)
    {
        // Vertices lie along the x axis, so only their count matters; every call passes at least
        // 3, enough for the one triangle 0, 1, 2.
        var vertices = Enumerable.Range(0, vertexCount).Select(i => new Vector3(i, 0, 0)).ToArray();
        return new Mesh { vertices = vertices, triangles = new[] { 0, 1, 2 }, isReadable = readable };
    }
}

[Collection("Scene")]
public class UITests
{
    private readonly SceneFixture scene;

    public UITests(SceneFixture scene)
    {
        this.scene = scene;
    }

    private void AssertPlaying(AudioSource playing)
    {
        foreach (var source in new[] { scene.Noon, scene.Evening, scene.Night })
            Assert.Equal(source != playing, source.mute);
    }

    [Fact]
    public void EnableSoundPlaysTheTrackOfTheSkyState()
    {
        // Five sky states share three tracks. As asserted, Dawn plays the night track, Cloudy the
        // noon one and Dusk the evening one.
        scene.Sound.EnableSound(GiiUIController.SkyState.Dawn);
        AssertPlaying(scene.Night);
        scene.Sound.EnableSound(GiiUIController.SkyState.Cloudy);
        AssertPlaying(scene.Noon);
        scene.Sound.EnableSound(GiiUIController.SkyState.Dusk);
        AssertPlaying(scene.Evening);
    }

    [Fact]
    public void SetSkyStateSyncsTheSoundOnlyWhenAsked()
    {
        // Starting from a known track shows that the unsynced call leaves the noon track playing.
        scene.Sound.EnableSound(GiiUIController.SkyState.Noon);
        GiiUI.getInstance().SetSkyState(GiiUIController.SkyState.Dusk, false);
        Assert.Equal(GiiUIController.SkyState.Dusk, GiiUI.getInstance().SkyState());
        AssertPlaying(scene.Noon);

        GiiUI.getInstance().SetSkyState(GiiUIController.SkyState.Night, true);
        Assert.Equal(GiiUIController.SkyState.Night, GiiUI.getInstance().SkyState());
        AssertPlaying(scene.Night);
    }

    private void AssertButtons(GiiAnimController.ActionDef action, System.Action<GiiStateManager> state, bool drink, bool grandSit, bool relaseItem)
    {
        var animator = new GameObject("Avatar").AddComponent<Animator>();
        state(GiiStateManager.getInstance(animator));
        GiiUI.getInstance().UpdateAction(action, animator);
        Assert.Equal((drink, grandSit, relaseItem), (scene.Drink.interactable, scene.GrandSit.interactable, scene.RelaseItem.interactable));
    }

    [Fact]
    public void UpdateActionSetsThePlayButtons()
    {
        // The release button starts off, so the WALK case's false for it does not rest on
        // UpdateAction changing that button.
        scene.RelaseItem.interactable = false;
        AssertButtons(GiiAnimController.ActionDef.WALK, s => { }, false, false, false);
        AssertButtons(GiiAnimController.ActionDef.IDLE, s => s.HoldingItem = true, false, true, true);
        AssertButtons(GiiAnimController.ActionDef.SIT, s => s.SitChair = true, true, false, false);
        AssertButtons(GiiAnimController.ActionDef.SIT, s => s.SitGrand = true, false, false, false);
        AssertButtons(GiiAnimController.ActionDef.IDLE, s => s.Drinking = true, false, true, false);
    }

    [Fact]
    public void ProgressShowsTheCaptionThenHides()
    {
        GiiUI.getInstance().ProgressStart("Loading");
        Assert.True(scene.ProgressPanel.activeSelf);
        Assert.Equal("Loading", scene.ProgressText.text);
        GiiUI.getInstance().ProgressEnd();
        Assert.False(scene.ProgressPanel.activeSelf);
    }

    private static int WhiteoutSteps(bool bRaise)
    {
        int steps = 1;
        while (!GiiUI.getInstance().UpdateWhiteoutIntensity(bRaise) && steps < 100) steps++;
        return steps;
    }

    [Fact]
    public void WhiteoutRaisesToTheEndThenLowers()
    {
        scene.Whiteout.alpha = 0f;
        // With the controller's 0.05 step about 20 calls are needed. The range avoids resting on
        // float rounding, and MoveTowards snaps the last step to the target, so the alpha equals 1
        // exactly.
        Assert.InRange(WhiteoutSteps(true), 2, 99);
        Assert.Equal(1f, scene.Whiteout.alpha);
        Assert.InRange(WhiteoutSteps(false), 2, 99);
        Assert.Equal(0f, scene.Whiteout.alpha);
    }

    [Fact]
    public void IsHitMenuIsTrueOnlyInsideTheMenu()
    {
        Assert.True(GiiUI.getInstance().IsHitMenu(new Vector2(10, 10)));
        Assert.False(GiiUI.getInstance().IsHitMenu(new Vector2(300, 10)));
    }

    [Fact]
    public void SetAudioVolumeSetsTheNamedSourceOnly()
    {
        GiiUI.getInstance().SetAudioVolume("SoundEvening", 0.25f);
        Assert.Equal(0.25f, scene.Evening.volume);
        GiiUI.getInstance().SetAudioVolume("NoSuchSound", 0.5f);
        // The unknown name changes nothing, and the other two sources keep their default of 1;
        // Evening stays at 0.25 for later tests.
        Assert.Equal(new[] { 1f, 0.25f, 1f }, new[] { scene.Noon.volume, scene.Evening.volume, scene.Night.volume });
    }

    [Fact]
    public void OnRecieveMessageShowsTheSenderAndTheMessage()
    {
        GiiUI.getInstance().OnRecieveMessage(scene.Player, "hello");
        Assert.Equal("Player: hello", scene.MessageText.text);
    }
}
