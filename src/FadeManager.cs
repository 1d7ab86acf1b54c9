using UnityEngine;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager>
{
    // 0で透明、1で真っ暗
    public float fadeAlpha;

    public void LoadLevel(string scene, float interval)
    {
        StartCoroutine(TransScene(scene, interval));
    }

    // interval秒で暗くしてシーンを読み込み、interval秒で明るく戻す
    private IEnumerator TransScene(string scene, float interval)
    {
        float time = 0;
        while (time < interval)
        {
            time += Time.deltaTime;
            fadeAlpha = Mathf.Clamp(time / interval, 0, 1);
            yield return null;
        }

        Application.LoadLevel(scene);

        time = 0;
        while (time < interval)
        {
            time += Time.deltaTime;
            fadeAlpha = Mathf.Clamp(1 - time / interval, 0, 1);
            yield return null;
        }
    }
}
