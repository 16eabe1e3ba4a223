using UnityEngine;

public class SoundScript : MonoBehaviour {
    [SerializeField]
    private AudioClip[] clips_;

    private AudioSource audioSource_;

    void Awake() {
        audioSource_ = GetComponent<AudioSource>();
    }

    public void SoundPlay(int index) {
        audioSource_.PlayOneShot(clips_[index]);
    }
}
