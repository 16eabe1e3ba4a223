/*
 * Destroys its game object m_destroyTime seconds after start, through Start as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BurstDestroyer : MonoBehaviour {
    [SerializeField]
    float m_destroyTime = 1.0f;

    private IEnumerator Start() {
        yield return new WaitForSeconds(m_destroyTime);
        Destroy (gameObject);
    }
}
