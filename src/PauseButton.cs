using UnityEngine;

public class PauseButton : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    //ボタンが押された瞬間の処理
    public void ClickButton() {
        // Resumes the game after a pause; the button's parent is the pause canvas.
        Time.timeScale = 1f;            //タイムスケールを戻して、一時停止を解除
        transform.parent.gameObject.SetActive(false);        //キャンバスを隠す
    }
}
