/*
 * Slides this object right along world X by moveDistance after a flagged box tag touches its
 * trigger, then eases it back. OnTriggerEnter schedules MoveObject after delayTime, MoveObject
 * sets isMoving, Update lerps outward, and the coroutine lerps back to the position saved in
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Move : MonoBehaviour
{
    [SerializeField] private float moveDistance = 50f;  // 이동할 거리
    [SerializeField] private float moveDuration = 1f;   // 움직이는 데 걸리는 시간
    [SerializeField] private float delayTime = 5f;      // 타이머가 작동할 때까지의 지연 시간

    [SerializeField] private bool largeBox;
    [SerializeField] private bool longBox;
    [SerializeField] private bool smallBox;
    [SerializeField] private bool wideBox;

    private Vector3 originalPosition; // 원본 위치를 저장할 변수
    [SerializeField] private float moveTimer = 0f;
    private bool isMoving = false;

    private void Start()
    {
        originalPosition = transform.position;
    }

    private void Update()
    {
        if (isMoving)
        {
            // 움직이는 중일 때
            moveTimer += Time.deltaTime;
            // Progress runs from 0 to 1; with moveDuration 1 and moveTimer 0.5, t is 0.5, so a
            // moveDistance of 50 puts the object 25 units right of its start.
            float t = Mathf.Clamp01(moveTimer / moveDuration);

            // 움직이는 중에 이동
            transform.position = Vector3.Lerp(originalPosition, originalPosition + Vector3.right * moveDistance, t);

            // 움직임이 완료되면 ReturnToOriginalPosition 호출
            if (t >= 1f)
            {
                // Cleared before the coroutine starts, so Update stops writing the position while
                // the return lerp runs.
                isMoving = false;
                StartCoroutine(ReturnToOriginalPosition());
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        string tag = other.tag;

        if (tag == "largeBox" || tag == "longBox" || tag == "smallBox" || tag == "wideBox")
        {
            // Only tags whose inspector flag is true schedule a move, and a box arriving while
            // already moving is ignored.
            if (!isMoving && GetBoxState(tag))
            {
                // Called by name, so renaming MoveObject needs this string changed too.
                Invoke("MoveObject", delayTime);
            }
        }
        else
        {
            Debug.LogWarning("Unhandled tag: " + tag);
        }

    }
    private bool GetBoxState(string boxTag)
    {
        switch (boxTag)
        {
            case "largeBox":
                return largeBox;
            case "longBox":
                return longBox;
            case "smallBox":
                return smallBox;
            case "wideBox":
                return wideBox;
            default:
                return false;
        }
    }

    private void MoveObject()
    {
        if (!isMoving)
        {
            isMoving = true;
            moveTimer = 0f;
        }
    }

    private IEnumerator ReturnToOriginalPosition()
    {
        float elapsedTime = 0f;
        // Starts from the current position, where the outward lerp ended, rather than from a
        // computed point.
        Vector3 startPosition = transform.position;
        Vector3 endPosition = originalPosition;

        while (elapsedTime < moveDuration)
        {
            elapsedTime += Time.deltaTime;
            float t = Mathf.Clamp01(elapsedTime / moveDuration);

            // 움직이는 중에 이동
            transform.position = Vector3.Lerp(startPosition, endPosition, t);

            yield return null;
        }

        // 원위치로 돌아온 후 타이머 리셋
        moveTimer = 0f;
    }
}
