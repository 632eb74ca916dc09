/*
 * Shows a loading overlay with a looping fill animation and loads scenes by index or by name. From
 * the 000_Intro scene it loads at once without the overlay. Otherwise it activates itself and
 * loads asynchronously in a coroutine, and while mIsLoadingScene is set it drops any further
 * request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class CanvasLoading : MonoBehaviour
{
    private Image mSignInImage;
    public bool mIsLoadingScene;

    void Start()
    {
        foreach (Transform child in transform)
        {
            if(child.gameObject.name== "Background")
            {
                this.mSignInImage = child.Find("SignInImage").GetComponent<Image>();
            }
        }
        this.mIsLoadingScene = false;
    }

    private void Update()
    {
        // The fill grows by the frame time, so one sweep takes about a second before restarting
        // from 0; at 60 frames per second each frame adds about 0.017.
        this.mSignInImage.fillAmount += Time.deltaTime;
        if (this.mSignInImage.fillAmount >= 1)
        {
            this.mSignInImage.fillAmount = 0;
        }
    }

    public void LoadScene(int pSceneIdx)
    {
        if (this.mIsLoadingScene)
            return;

        Scene thisScene = SceneManager.GetActiveScene();
        if (!thisScene.Equals(null) && thisScene.name == "000_Intro")
        {
            SceneManager.LoadScene(pSceneIdx);
            return;
        }

        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        this.mIsLoadingScene = true;
        StartCoroutine(LoadSceneAsync(pSceneIdx, null));        
    }

    public void LoadScene(string pSceneName)
    {
        if (this.mIsLoadingScene)
            return;

        if (SceneManager.GetActiveScene().name == "000_Intro")
        {
            SceneManager.LoadScene(pSceneName);
            return;
        }

        gameObject.SetActive(true);
        this.mIsLoadingScene = true;
        StartCoroutine(LoadSceneAsync(null, pSceneName));
    }

    IEnumerator LoadSceneAsync(int? pSceneIdx, string pSceneName)
    {
        AsyncOperation async;
        if (pSceneIdx.HasValue)
            async = SceneManager.LoadSceneAsync(pSceneIdx.Value);
        else
            async = SceneManager.LoadSceneAsync(pSceneName);

        while (!async.isDone)
        {
            yield return null;
        }        
    }
}
