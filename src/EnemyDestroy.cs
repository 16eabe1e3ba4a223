/*
 * Destroys its game object once the summed frame time reaches m_destroyTime, for example after 1 s
 * by default.
 */
using UnityEngine;

public class EnemyDestroy : MonoBehaviour {

    private float m_timeCount = 0.0f;
    [SerializeField]
    private float m_destroyTime = 1.0f;

    void Update() {
        if(m_timeCount < m_destroyTime) {
            m_timeCount += Time.deltaTime;

            if(m_timeCount >= m_destroyTime) {
                Destroy(gameObject);
            }
        }
    }
}
