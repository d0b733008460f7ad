/*
 * Waits each frame until CachedData.instance exists, then calls SetLaunch(1) once; MainGo loads
 * the SinglePlayer scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GotoMain : MonoBehaviour
{
    public void MainGo()
    {
        LoadingSceneManager.instance.Load("SinglePlayer");
    }

    private void Start()
    {
        StartCoroutine(AddLaunchCount());
    }

    private IEnumerator AddLaunchCount()
    {
        while (CachedData.instance == null)
        {
            yield return null;
        }
        CachedData.instance.SetLaunch(1);
    }

}
