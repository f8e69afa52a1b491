/*
 * Shows a loading image and loads a named scene asynchronously, either added to the open scenes or
 * replacing them. LoadLevel records the stage in GlobalVars.CURRENT_STAGE, turns the image on and
 * starts its fade. It then starts one of two coroutines, each of which polls the load every frame
 * and logs its progress until isDone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenManager : MonoBehaviour
{
    [SerializeField] private GameObject load_image;
    [SerializeField] private FadeImage fade_load_image;

    private void Start()
    {
        // Start hides the image; LoadLevel turns it on again.
        load_image.SetActive(false);   
    }

    public void LoadLevel(string stage, bool replace_scene)
    {
        load_image.SetActive(true);
        fade_load_image.START_FADING = true;
        GlobalVars.CURRENT_STAGE = stage;

        if (!replace_scene)
        {
            StartCoroutine(LoadAsynchronously(stage));
        }
       
        else
        {
            StartCoroutine(LoadAbsolute(stage));
        }
        Debug.Log("Fade in black screen loader");
    }

    IEnumerator LoadAsynchronously(string stage)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(stage, LoadSceneMode.Additive);
        while (!operation.isDone)
        {
            Debug.Log("LOADING  ADDITIVE PROGRESS: " + operation.progress);
            yield return null;
        }
    }

    IEnumerator LoadAbsolute(string stage)
    {
        // With no mode given, this uses LoadSceneMode.Single, so the scenes currently open are
        // unloaded when the load completes.
        AsyncOperation operation = SceneManager.LoadSceneAsync(stage);
        while (!operation.isDone)
        {
            Debug.Log("LOADING ABSOLUTE PROGRESS: " + operation.progress);
            yield return null;
        }
    }
}
