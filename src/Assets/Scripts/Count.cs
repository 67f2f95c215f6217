using UnityEngine;
using System;

/// <summary>
/// Counts boxes entering this trigger, by tag, and reports each arrival to the server.
/// </summary>
public class Count : MonoBehaviour
{
    public int largeBoxcount = 0;
    public int longBoxcount = 0;
    public int smallBoxcount = 0;
    public int wideBoxcount = 0;
    public int total = 0;
    public DateTime receivedTime = DateTime.MinValue;
    
    // UnityHttpRequest 컴포넌트를 참조하기 위한 변수
    private UnityHttpRequest unityHttpRequest;

    void Start()
    {
        // UnityHttpRequest 컴포넌트를 찾아서 참조
        unityHttpRequest = FindObjectOfType<UnityHttpRequest>();
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.tag;
        // Update the received time to the current time.
        receivedTime = System.DateTime.Now;

        // Tags must match those the belt moves. Any other tag changes only total.
        switch (tag)
        {
            case "largeBox":
                largeBoxcount++;
                break;
            case "longBox":
                longBoxcount++;
                break;
            case "smallBox":
                smallBoxcount++;
                break;
            case "wideBox":
                wideBoxcount++;
                break;
        }
        // Counts every trigger entry, tagged or not.
        total++;

        // Use the UnityHttpRequest component to send an HTTP request
        unityHttpRequest.SendHttpRequest();
    }
}
