/*
 * Runs coroutines for code without a MonoBehaviour of its own, through one hidden host object
 * created on first use and kept across scene loads; Start and Stop both reach it through the
 * instance property.
 */
using System.Collections;
using UnityEngine;
//Coroutine helper class
public class CoroutineRunner : MonoBehaviour
{
    private static CoroutineRunner s_instance;

    public static void Start(IEnumerator routine)
    {
        var runner = instance;
        if (runner == null)
            return;
        runner.StartCoroutine(routine);

    }

	public static void Stop(IEnumerator routine)
    {
        var runner = instance;
        if (runner == null)
            return;
        // Stops only the coroutine started with this same IEnumerator object; a new enumerator
        // from the same method won't match.
        runner.StopCoroutine(routine);

    }

    private static CoroutineRunner instance
    {
        get
        {
            if(s_instance == null)
            {
                var gameObj = new GameObject("CoroutineRunner");
                DontDestroyOnLoad(gameObj);
                s_instance = gameObj.AddComponent<CoroutineRunner>();
                s_instance.enabled=false;
            }
            return s_instance;
        }
    }
}
