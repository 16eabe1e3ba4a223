using UnityEngine;

/// <summary>
/// The pipe that items are placed on.
/// </summary>
public class PipeScript : MonoBehaviour {
    [SerializeField]
    private float curveRadius_;

    public float CurveRadius {
        get { return curveRadius_; }
    }
}
