using UnityEngine;

/// <summary>
/// Drives boxes with the four box tags along this belt's local right axis while they touch it.
/// </summary>
public class converBelt : MonoBehaviour
{
    [SerializeField] // 필드에 SerializeField 속성 적용
    private float beltSpeed = 2f;

    void OnCollisionStay(Collision collision)
    {
        // 충돌한 물체가 "largeBox" 태그 또는 "longBox" 태그 또는 "smallBox" 태그 또는 "wideBox" 태그를 가지고 있는 경우
        if (collision.gameObject.CompareTag("largeBox")|| collision.gameObject.CompareTag("longBox")|| collision.gameObject.CompareTag("smallBox") || collision.gameObject.CompareTag("wideBox"))
        {
            // 충돌한 물체에 힘을 가함 (속도 설정)
            Rigidbody rb = collision.gameObject.GetComponent<Rigidbody>();
            // 회전하지 않도록 설정
            rb.constraints = RigidbodyConstraints.FreezeRotation; // 회전 고정
            // X축으로 이동하도록 설정
            rb.velocity = transform.right * beltSpeed;
        }
    }
}
