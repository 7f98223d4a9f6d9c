/*
 * Startup screen. Start loads saved data through DataManager, starts a coroutine that spins and
 * pulses a loader image, and loads MainMenu asynchronously. Once that load finishes, it unloads
 * the scene at build index 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSceneController : MonoBehaviour {
    public GameObject loadingRotor;
    public float actualScale = 0.6f;
    public float growSize = 0.15f;
    public float rotateSpeed = 1f;

    protected bool upscale = true;

    // Use this for initialization
    void Start () {
        // Data is loaded before the menu load starts.
        DataManager.LoadAllData();
        StartCoroutine(RotorEnumerator());
        LoadSceneByName("MainMenu");
    }

    public void LoadSceneByName(string name)
    {
        StartCoroutine(asLoadSceneByName(name));
    }

    // animate loading rotor on screen
    private IEnumerator RotorEnumerator()
    {        
        while (true)
        {
            UpdateRotor();
            // A WaitForSeconds cannot resume more than once per frame, so the rotor in practice
            // updates once per frame.
            yield return new WaitForSeconds(0.01f);
        }
    }

    private IEnumerator asLoadSceneByName(string name, LoadSceneMode mode = LoadSceneMode.Single)
    {
        yield return SceneManager.LoadSceneAsync(name);
        yield return SceneManager.UnloadSceneAsync(0);
    }

    void UpdateRotor()
    {
        loadingRotor.transform.Rotate(new Vector3(0, 0, -rotateSpeed));
        // The scale rises and falls between actualScale and actualScale + growSize in steps of
        // 0.002, e.g. from 0.6 to 0.75 in 75 steps.
        if (loadingRotor.transform.localScale.x < actualScale)
        {
            upscale = true;
        }
        else if (loadingRotor.transform.localScale.x >= actualScale + growSize)
        {
            upscale = false;
        }

        if (upscale)
        {
            loadingRotor.transform.localScale += new Vector3(0.002f, 0.002f, 0);
        }
        else
        {
            loadingRotor.transform.localScale -= new Vector3(0.002f, 0.002f, 0);
        }
    }
}
