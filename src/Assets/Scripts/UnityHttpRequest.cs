using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Posts the current box counts from Count to a local web server as JSON.
/// </summary>
public class UnityHttpRequest : MonoBehaviour
{
    private Count countScript;

    void Start()
    {
        // Find the Count component in the scene
        countScript = FindObjectOfType<Count>();
    }

    // 서버에 요청을 보내는 메서드
    public void SendHttpRequest()
    {
         // countScript가 null인 경우 처리
        if (countScript == null)
        {
            Debug.LogError("Count script not found!");
            return;
        }
        // Get the current values of Count variables
        int currentLargeBoxcount = countScript.largeBoxcount;
        int currentLongBoxcount = countScript.longBoxcount;
        int currentSmallBoxcount = countScript.smallBoxcount;
        int currentWideBoxcount = countScript.wideBoxcount;
        // This total sums only the four tagged counters. It can be lower than Count.total, which
        // also counts untagged entries.
        int currentTotal = currentLargeBoxcount + currentLongBoxcount + currentSmallBoxcount + currentWideBoxcount;

        // Get the received time from the Count script
        string currentReceivedTime = countScript.receivedTime.ToString("yyyy-MM-dd HH:mm:ss");
        // Create a JSON string from the Count variables
        string jsonData = JsonUtility.ToJson(new BoxCountsData(currentLargeBoxcount, currentLongBoxcount, currentSmallBoxcount, currentWideBoxcount, currentTotal, currentReceivedTime), true);

        // Debug.Log the formatted JSON data
        Debug.Log(jsonData);
        // Each call starts its own coroutine, so several requests can be in flight and finish in
        // any order.
        StartCoroutine(SendRequestCoroutine(jsonData));
    }

    IEnumerator SendRequestCoroutine(string jsonData)
    {
        // 웹 서버의 URL
        string url = "http://localhost:8090/board/recentUnityRequest";

        // The using block disposes the request once the coroutine ends, on success or failure.
        using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
        {
            byte[] bodyRaw = Encoding.UTF8.GetBytes(jsonData);
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            request.downloadHandler = new DownloadHandlerBuffer();

            // JSON 데이터 타입 지정 (Content-Type: application/json)
            request.SetRequestHeader("Content-Type", "application/json");

            // 요청을 보내고 응답을 기다립니다.
            yield return request.SendWebRequest();

            // Anything other than Success, including connection and HTTP error statuses, goes to
            // the error branch.
            if (request.result == UnityWebRequest.Result.Success)
            {
                // 요청이 성공한 경우 서버에서 받은 응답을 처리할 수 있습니다.
                Debug.Log("Request successful: " + request.downloadHandler.text);
            }
            else
            {
                // 요청이 실패한 경우 오류 메시지를 출력합니다.
                Debug.LogError("Request failed: " + request.error);
            }
        }
    }

    // Data structure to hold the Count variables and the received time
    [Serializable]
    public class BoxCountsData
    {
        public int largeBoxcount;
        public int longBoxcount;
        public int smallBoxcount;
        public int wideBoxcount;
        public int total;
        public string receivedTime; // Add the received time as a string

        public BoxCountsData(int largeBoxcount, int longBoxcount, int smallBoxcount, int wideBoxcount, int total, string receivedTime)
        {
            this.largeBoxcount = largeBoxcount;
            this.longBoxcount = longBoxcount;
            this.smallBoxcount = smallBoxcount;
            this.wideBoxcount = wideBoxcount;
            this.total = total;
            this.receivedTime = receivedTime;
        }
    }
}
