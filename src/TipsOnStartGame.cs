using UnityEngine;
using System;
using UnityEngine.UI;


/// <summary>
/// Shows one random tip each time this object is enabled.
/// </summary>
public class TipsOnStartGame : MonoBehaviour
{
	[SerializeField]
	string[] _tips;

	[SerializeField]
	Text _tipsText;

	void OnEnable()
	{
		// The upper bound is exclusive, so any index is valid. An empty array would throw.
		int random = UnityEngine.Random.Range(0, _tips.Length);
		_tipsText.text = _tips[random];
	}
}
