/*
 * Holds an AsyncOperation field and an empty Start, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    AsyncOperation async;

    void Start()
	{
	}
}
