/*
 * Spawns one randomly chosen prefab at this object's position, with no rotation, each time the
 * Button on the same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxSpawner : MonoBehaviour
{
    public GameObject[] boxPrefabs; // 네 개의 박스 프리팹을 저장할 배열

    void Start()
    {
        // 버튼에 OnClick 이벤트 리스너 추가
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(SpawnRandomBox);
        }
    }

    public void SpawnRandomBox()
    {
        if (boxPrefabs.Length > 0)
        {
            // The integer max is exclusive, so four prefabs give an index from 0 to 3.
            int randomIndex = Random.Range(0, boxPrefabs.Length);
            Instantiate(boxPrefabs[randomIndex], transform.position, Quaternion.identity);
        }
    }
}
