using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one window at a time, with sub popups opened over it.
/// </summary>
public class Dradetix_Popup : MonoBehaviour
{
    public static Dradetix_Popup instance;

    public GameObject _curWnd;
    private List<GameObject> _subs = new List<GameObject>();

    public bool isSub { get { return _subs.Count > 0; } }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Hides the current window and any open sub popup, then shows go.
    /// </summary>
    public void Show(GameObject go)
    {
        Hide();
        while (isSub)
            HideSub();
        _curWnd = go;
        go.SetActive(true);
    }

    public void Hide()
    {
        if (_curWnd != null)
            _curWnd.SetActive(false);
    }

    public void ShowSub(GameObject go)
    {
        _subs.Add(go);
        go.SetActive(true);
    }

    /// <summary>
    /// Closes the last sub popup opened.
    /// </summary>
    public void HideSub()
    {
        if (!isSub)
            return;
        GameObject go = _subs[_subs.Count - 1];
        _subs.RemoveAt(_subs.Count - 1);
        go.SetActive(false);
    }
}
