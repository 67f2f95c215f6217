// The start: does Unity's part for the box-sorting scene. It builds the scene, runs one frame,
// clicks the spawner's Button as often as its argument says, delivers each box's contacts and
// runs the frames until the pusher is back.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

var spawner = new GameObject();
var button = spawner.AddComponent<Button>();
spawner.AddComponent<BoxSpawner>().boxPrefabs = Array.ConvertAll(new[] { "largeBox", "longBox", "smallBox", "wideBox" }, tag =>
{
    var prefab = new GameObject { tag = tag };
    prefab.AddComponent<Rigidbody>();
    prefab.AddComponent<Collider>();
    return prefab;
});
var belt = new GameObject();
belt.AddComponent<converBelt>();
var pusher = new GameObject();
var move = pusher.AddComponent<Move>();
foreach (var flag in new[] { "largeBox", "smallBox" })
    typeof(Move).GetField(flag, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(move, true);
var gate = new GameObject();
gate.AddComponent<Count>();
gate.AddComponent<UnityHttpRequest>();
var score = new GameObject();
var scoreText = score.AddComponent<TextMeshProUGUI>();
score.AddComponent<Score>();

// This first frame runs every Start, so Move records its original position before any box arrives.
Scene.Frame(0.25f);
for (int i = 0; i < int.Parse(args[0]); i++)
{
    button.onClick.Invoke();
    // Instantiate's clone is the newest GameObject, since each GameObject appends itself to
    // Scene.objects.
    var box = Scene.objects[^1];
    belt.SendMessage("OnCollisionStay", new Collision(box));
    Console.WriteLine($"Spawned {box.tag}, velocity {box.GetComponent<Rigidbody>().velocity}");
    pusher.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
    gate.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
    Scene.Frame(0.25f);
}
// Move의 delayTime 5초, 나갔다 돌아오는 2초가 지날 때까지
var position = pusher.transform.position;
// 32 frames of 0.25 s make 8 s.
for (int frame = 0; frame < 32; frame++)
{
    Scene.Frame(0.25f);
    if (!pusher.transform.position.Equals(position))
        Console.WriteLine($"Pusher at {position = pusher.transform.position}");
}
Console.WriteLine(scoreText.text);
