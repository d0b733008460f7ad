using UnityEngine;

/// <summary>
/// A row of obstacles in three lanes; each lane holds up to eight choices.
/// </summary>
public class PhotonObjectGroup : MonoBehaviour {
	[SerializeField] GameObject [] _left, _middle, _right;

	/// <summary>
	/// Shows choice n (1 to 8) of each lane and hides the rest; 0 leaves the lane empty.
	/// </summary>
	public void EnableChosen (int left, int middle, int right) {
		Show (_left, left);
		Show (_middle, middle);
		Show (_right, right);
	}

	void Show (GameObject [] lane, int chosen) {
		for (int a = 0; a < lane.Length; a++) {
			lane [a].SetActive (a == chosen - 1);
		}
	}
}
