/*
 * Plays the "tick" sound and logs the object's name on enable, disable or both, depending on the
 * two flags.
 */
using UnityEngine;

public class OnEnableOrDisableTick : MonoBehaviour 
{
	[SerializeField]
	bool _enableTick = true;
	
	[SerializeField]
	bool _disableTick = true;

    void OnEnable()
    {
        if (_enableTick)
        {
            AudioManager.instance.Play("tick");
            // The log prefix 1 marks an enable and 0 a disable.
            Debug.Log("1 Tick sound name: " + gameObject.name);
        }
    }

    void OnDisable()
    {
        if (_disableTick)
        {
            AudioManager.instance.Play("tick"); 
            Debug.Log("0 Tick sound name: "+ gameObject.name);
        }
    }
}
