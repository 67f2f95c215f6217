/*
 * Xunit tests that build small scenes on the static Scene, drive them with Scene.Frame and
 * SendMessage, and check what the spawner, belt, pusher, counter, HTTP report and score text do.
 * Each test starts from a cleared scene, with console output captured in log so that logged
 * messages can be asserted. Box makes a tagged object with a Rigidbody and Collider, Enter hands a
 * fresh box's Collider to an object's OnTriggerEnter, and Gate returns a Count beside a
 * UnityHttpRequest after one frame, so both have had Start called.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 씬이 static이라 모든 테스트가 한 클래스에서 차례로 돈다
public class SceneTests
{
    static readonly string[] kinds = { "largeBox", "longBox", "smallBox", "wideBox" };
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Xunit builds a new instance for every test, so this runs before each one. Clearing drops the
    /// objects, pending Invokes and coroutines the previous test left, and redirecting Console
    /// sends Debug.Log output into log.
    /// </summary>
    public SceneTests()
    {
        Scene.Clear();
        Console.SetOut(log);
    }

    static GameObject Box(string tag)
    {
        var box = new GameObject { tag = tag };
        box.AddComponent<Rigidbody>();
        box.AddComponent<Collider>();
        return box;
    }

    static void Enter(GameObject trigger, string tag) => trigger.SendMessage("OnTriggerEnter", Box(tag).GetComponent<Collider>());

    static Count Gate()
    {
        var gate = new GameObject();
        gate.AddComponent<UnityHttpRequest>();
        var count = gate.AddComponent<Count>();
        Scene.Frame(0.25f);
        return count;
    }

    [Fact]
    public void Spawn_ClickClonesAPrefabAtTheSpawner()
    {
        var spawner = new GameObject();
        spawner.transform.position = new Vector3(1f, 2f, 3f);
        spawner.AddComponent<Button>();
        spawner.AddComponent<BoxSpawner>().boxPrefabs = Array.ConvertAll(kinds, Box);
        Scene.Frame(0.25f);

        spawner.GetComponent<Button>().onClick.Invoke();

        // Six objects: the spawner, the four prefabs made by Box, and the one clone the click
        // adds.
        Assert.Equal(6, Scene.objects.Count);
        Assert.Contains(Scene.objects[^1].tag, kinds);
        Assert.Equal(spawner.transform.position, Scene.objects[^1].transform.position);
    }

    [Fact]
    public void Belt_MovesBoxesRightAndLeavesOtherTags()
    {
        var belt = new GameObject();
        belt.AddComponent<converBelt>();
        var box = Box("wideBox").GetComponent<Rigidbody>();
        var other = Box("Untagged").GetComponent<Rigidbody>();

        belt.SendMessage("OnCollisionStay", new Collision(box.gameObject));
        belt.SendMessage("OnCollisionStay", new Collision(other.gameObject));

        // A tagged box is expected to get velocity (2, 0, 0) and FreezeRotation, while the
        // Untagged one keeps a zero velocity and None.
        Assert.Equal((new Vector3(2f, 0f, 0f), RigidbodyConstraints.FreezeRotation), (box.velocity, box.constraints));
        Assert.Equal((default(Vector3), RigidbodyConstraints.None), (other.velocity, other.constraints));
    }

    // smallBox만 켠 pusher에 tags가 들어온 뒤 30 프레임 동안의 x
    static float[] Push(params string[] tags)
    {
        var pusher = new GameObject().AddComponent<Move>();
        // The field is non-public, so reflection is the only way to switch it on. The frame after
        // this runs Move's Start before any box enters.
        typeof(Move).GetField("smallBox", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pusher, true);
        Scene.Frame(0.25f);
        foreach (var tag in tags)
            Enter(pusher.gameObject, tag);
        // Each of the 30 frames adds 0.25 s, so the array covers 7.5 s after the boxes enter.
        return Enumerable.Range(0, 30).Select(_ => { Scene.Frame(0.25f); return pusher.transform.position.x; }).ToArray();
    }

    [Fact]
    public void Pusher_PushesAnEnabledKindAfterDelayAndComesBack()
    {
        // delayTime 5초 = 20 프레임 뒤 MoveObject, 그 뒤 1초에 50 나가고 1초에 돌아온다
        var x = Push("smallBox");
        // Comparing against new float[20] requires x to stay exactly 0 through the whole delay.
        Assert.Equal(new float[20], x.Take(20));
        Assert.Equal(new[] { 12.5f, 25f, 37.5f, 37.5f, 25f, 12.5f, 0f, 0f }, x.Skip(20).Take(8));
    }

    [Fact]
    public void Pusher_IgnoresDisabledKindsAndLogsUnknownTags()
    {
        // Push enables only smallBox, so neither box may move the pusher, and all 30 x values must
        // stay 0.
        Assert.Equal(new float[30], Push("largeBox", "Untagged"));
        Assert.Contains("Unhandled tag: Untagged", log.ToString());
    }

    [Fact]
    public void Count_CountsEachKindAndTotal()
    {
        var count = Gate();

        foreach (var tag in new[] { "largeBox", "wideBox", "wideBox" })
            Enter(count.gameObject, tag);

        // Three boxes give a total of 3, counted per tag as one largeBox and two wideBox.
        Assert.Equal((1, 0, 0, 2, 3), (count.largeBoxcount, count.longBoxcount, count.smallBoxcount, count.wideBoxcount, count.total));
        // receivedTime must fall within the last minute, which shows it is set from the local
        // clock when a box enters.
        Assert.InRange(count.receivedTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
    }

    [Fact]
    public void Report_PostsTheCountsToTheBoard()
    {
        var gate = Gate().gameObject;
        // Board.Listen starts a real HttpListener on localhost:8090, and using stops it after the
        // loop. Each Scene.Frame steps queued Invokes and coroutines and waits on any Task a
        // coroutine yields, so a report started by Enter can reach the board before the next box.
        using (Board.Listen())
            foreach (var tag in new[] { "longBox", "smallBox" })
            {
                Enter(gate, tag);
                Scene.Frame(0.25f);
            }

        // After longBox and smallBox, the latest report must hold smallBoxcount 1, wideBoxcount 0
        // and total 2, indented by four spaces.
        Assert.Contains("\"smallBoxcount\": 1,\n    \"wideBoxcount\": 0,\n    \"total\": 2,", Board.recentUnityRequest);
        Assert.Contains("Request successful: " + Board.recentUnityRequest, log.ToString());
    }

    [Fact]
    public void Report_LogsFailures()
    {
        // No board is listening here, so the post is expected to fail and the failure to be logged
        // during the next frame.
        Enter(Gate().gameObject, "largeBox");
        Scene.Frame(0.25f);
        Assert.Contains("Request failed: ", log.ToString());

        Scene.Clear();
        // In the cleared scene there is no Count, so calling SendHttpRequest directly must log
        // that the script is missing.
        var request = new GameObject().AddComponent<UnityHttpRequest>();
        Scene.Frame(0.25f);
        request.SendHttpRequest();
        Assert.Contains("Count script not found!", log.ToString());
    }

    [Fact]
    public void Score_ShowsTheFourCounts()
    {
        var count = Gate();
        var text = count.gameObject.AddComponent<TextMeshProUGUI>();
        count.gameObject.AddComponent<Score>();
        Scene.Frame(0.25f);

        (count.largeBoxcount, count.longBoxcount, count.smallBoxcount, count.wideBoxcount) = (1, 2, 3, 4);
        // Score must pick up the changed counts in this frame and write them, one per line, into
        // the TextMeshProUGUI on the same object.
        Scene.Frame(0.25f);

        Assert.Equal("Large Box: 1\nLong Box: 2\nSmall Box: 3\nWide Box: 4", text.text);
    }
}
