// Plays the engine's part: loads the scene, then drives the scripts frame by frame
using UnityEngine;

var scene = new Scene();
GiiSystem.GiiAvatarsManager.getInstance().ServerUrl = args.Length > 0 ? args[0] : "stubs/server";
scene.Player.transform.position = new Vector3(150, 0, 150);

// Loads finish in later frames, so frames run on while LoadChunk awaits them
EngineStandIn.Frame();
var load = scene.Map.LoadChunk();
while (!load.IsCompleted) EngineStandIn.Frame();
await load;
EngineStandIn.Frame();

// The player walks from (150, 0, 150) to (-50, 0, -50), a step every 10 frames
for (int step = 1; step <= 4; step++)
{
    var position = new Vector3(150 - step * 50, 0, 150 - step * 50);
    scene.Player.transform.position = position;
    Debug.Log($"Player {position}: cell ({Mathf.FloorToInt(position.x / scene.Map.chunkSize)}, {Mathf.FloorToInt(position.z / scene.Map.chunkSize)})");
    for (int frame = 0; frame < 10; frame++) EngineStandIn.Frame();
}

scene.Map.UnloadChunk();
EngineStandIn.Frame();
