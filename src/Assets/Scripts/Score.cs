using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{
    public TextMeshProUGUI scoreText; // 텍스트 메시지 올릴 텍스트 UI
    public Count counterScript; // Count 스크립트에 대한 참조

    /// <summary>
    /// Both references are looked up here, replacing anything set in the inspector.
    /// </summary>
    void Start()
    {
        counterScript = FindObjectOfType<Count>(); // Count 스크립트 찾기
        scoreText = GetComponent<TextMeshProUGUI>();

        // 초기값 설정
        UpdateScore();
    }

    /// <summary>
    /// Rebuilds the text every frame instead of on each count change.
    /// </summary>
    void Update()
    {
        // 현재 박스 개수 갱신
        UpdateScore();
    }

    void UpdateScore()
    {
        if (scoreText != null && counterScript != null)
        {
            // 박스 갯수를 텍스트로 표시
            scoreText.text = "Large Box: " + counterScript.largeBoxcount + "\nLong Box: " + counterScript.longBoxcount +
                             "\nSmall Box: " + counterScript.smallBoxcount + "\nWide Box: " + counterScript.wideBoxcount;
        }
    }
}
