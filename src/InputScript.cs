/*
 * Turns player input into a horizontal direction in inputDirX_, between -1 and 1, for other code
 * to read. DividePerPlatform picks the source. In the Windows editor it reads the "Horizontal"
 * axis when nothing touches the screen and touch drags otherwise. On iPhone and Android it reads
 * touch drags. On any other platform the value is left as it was. TouchPhoneController, the
 * left/right half-screen tap scheme, is not reached from DividePerPlatform.
 */
using UnityEngine;

public class InputScript : MonoBehaviour {

    [HideInInspector]
    public float inputDirX_ = 0.0f;
    [SerializeField]
    private float touchAddmissible_ = 0.5f;

    public float TouchAddmissible {
        get { return touchAddmissible_; }
    }

    public void WebEditerControll() {
        inputDirX_ = Input.GetAxis("Horizontal");
    }

    public void PhoneControll() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) {

                if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                    // A drag must move more than touchAddmissible_ along x in either direction;
                    // smaller moves, and stationary touches, keep the last value.
                    if (Input.GetTouch(0).deltaPosition.x > touchAddmissible_ || Input.GetTouch(0).deltaPosition.x < -touchAddmissible_) {
                        // Takes the x of the normalized drag, so a delta of (3, 4) gives 0.6.
                        inputDirX_ = Vector3.Normalize(Input.GetTouch(0).deltaPosition).x;
                    }
                }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                // Lifting the finger stops the turn.
                inputDirX_ = 0;
            }
        }
    }

    public void TouchPhoneController() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary) {

                //タップされた位置のX座標が、画面の横サイズの2分の1以上
                if (Input.GetTouch(0).position.x > Screen.width / 2f) {
                    // Touches to the right of the exact middle give 1.
                    inputDirX_ = 1;
                }
                //タップされたのが、画面左半分だった場合
                if (Input.GetTouch(0).position.x <= Screen.width / 2f) {
                    // Touches at the exact middle or to its left give -1.
                    inputDirX_ = -1;
                }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                inputDirX_ = 0;
            }
        }
    }

    public void DividePerPlatform() {       
        if(Application.platform == RuntimePlatform.WindowsEditor) {
            if(Input.touchCount == 0) {
                WebEditerControll();
            }else {
                PhoneControll();
            }

        }else if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            PhoneControll();
        }
    }
}
