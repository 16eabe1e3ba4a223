using UnityEngine;

public class VibrationScript : MonoBehaviour {
    /// <summary>
    /// Vibrates the handset on a phone; other platforms have none.
    /// </summary>
    public void SwitchingConfig() {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            Handheld.Vibrate();
        }
    }
}
