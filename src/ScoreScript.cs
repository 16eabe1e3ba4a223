using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour {
    [SerializeField]
    private Text scoreText_;

    public void WriteScore(int score) {
        scoreText_.text = score.ToString();
    }
}
