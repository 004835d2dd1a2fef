// Plays the engine's part: loads the scene, then drives the scripts frame by frame
using UnityEngine;

var scene = new Scene();
GiiSystem.GiiAvatarsManager.getInstance().ServerUrl = args.Length > 0 ? args[0] : "stubs/server";
scene.Player.transform.position = new Vector3(150, 0, 150);

EngineStandIn.Frame();
await scene.Map.LoadChunk();
EngineStandIn.Frame();

// The player walks from (150, 0, 150) to (-50, 0, -50)
for (int step = 1; step <= 4; step++)
{
    var position = new Vector3(150 - step * 50, 0, 150 - step * 50);
    scene.Player.transform.position = position;
    Debug.Log($"Player {position}: cell ({Mathf.FloorToInt(position.x / scene.Map.chunkSize)}, {Mathf.FloorToInt(position.z / scene.Map.chunkSize)})");
    EngineStandIn.Frame();
}

scene.Map.UnloadChunk();
EngineStandIn.Frame();
