/*
 * Loads the ColorBlockBump scene asynchronously and shows its progress on a slider, updating once
 * per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour
{
    public Slider Progressbar;

    IEnumerator Start()
    {
        AsyncOperation Loadlvl = SceneManager.LoadSceneAsync("ColorBlockBump");
        while (!Loadlvl.isDone)
        {
            // Unity reports load progress up to 0.9 before activation, so dividing by 0.9 maps it
            // to 0–1; for example, 0.45 becomes 0.5.
            float progress = Mathf.Clamp01(Loadlvl.progress / .9f);
            Progressbar.value = progress;
            yield return null;
        }
    }
}
