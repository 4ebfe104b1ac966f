/*
 * Shows the current frame rate and a running average on screen. Update samples 1 / deltaTime each
 * frame and averages the stored samples, and OnGUI draws both, truncated to integers, near the
 * bottom-left corner.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPS : MonoBehaviour
{
    float _fpsReal;
    float _fpsAverage;
    List<float> _fpsList = new List<float>();
    #region MonoBehaviour
    void Update()
    {
        _fpsReal = 1.0f / Time.deltaTime;
        _fpsList.Add(_fpsReal);
        _fpsAverage = 0;
        foreach (float fps in _fpsList)
        {
            _fpsAverage += fps;
        }
        _fpsAverage = _fpsAverage / _fpsList.Count;
        // Trimming after averaging keeps at most 3600 samples between frames; the sum is
        // recomputed over the whole list every frame.
        if (_fpsList.Count > 3600)
        {
            _fpsList.RemoveAt(0);
        }
    }
    void OnGUI()
    {
        GUIStyle style = GUI.skin.GetStyle("label"); // 設定字體
        style.alignment = TextAnchor.MiddleLeft;    // 設定文字置左中
        GUI.color = new Color(1, 1, 1, 1);          // 設定文字顏色
        GUI.Label(new Rect(10, Screen.height - 50, 400, 20), "REAL FPS: " + ((int)_fpsReal));
        GUI.Label(new Rect(10, Screen.height - 30, 400, 20), "AVRG FPS: " + ((int)_fpsAverage));
    }
    #endregion
}
