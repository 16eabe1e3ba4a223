/*
 * Places a pooled item on a pipe segment. The item is parented to the pipe and turned about z by
 * curveRotation. Its child rotater is pushed out to the curve radius and turned about x by
 * ringRotation. Position needs the child that Awake caches.
 */
using UnityEngine;

public class PipeItem : MonoBehaviour {

    Transform rotater_;

	// Use this for initialization
	void Awake () {
        if(transform.childCount > 0) {
            rotater_ = transform.GetChild(0);
        }
	}
	
	public void Position (PipeScript pipe, float curveRotation, float ringRotation) {
		//親に設定
		transform.SetParent (pipe.transform, false);

		//curveRotation分傾ける
		transform.localRotation = Quaternion.Euler (0f, 0f, -curveRotation);

		//曲がりの半径分の位置まで伸ばしたローテーター
		rotater_.localPosition = new Vector3 (0f, pipe.CurveRadius);

		//ローテーターを傾ける
		rotater_.localRotation = Quaternion.Euler (ringRotation, 0f, 0f);
    }
}
