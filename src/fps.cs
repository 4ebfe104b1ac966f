using UnityEngine;
using System.Collections.Generic;

public class FPS : MonoBehaviour
{
    float _fpsR;
    float _fpsA;
    List<float> _fpsList = new List<float>();
    #region MonoBehaviour
    void Update()
    {
        _fpsR = 1.0f / Time.deltaTime;
        _fpsList.Add(_fpsR);
        _fpsA = 0;
        foreach (float i in _fpsList)
        {
            _fpsA += i;
        }
        _fpsA = _fpsA / _fpsList.Count;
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
        GUI.Label(new Rect(10, Screen.height - 50, 400, 20), "REAL FPS: " + ((int)_fpsR));
        GUI.Label(new Rect(10, Screen.height - 30, 400, 20), "AVRG FPS: " + ((int)_fpsA));
    }
    #endregion
}
