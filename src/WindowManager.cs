/*
 * Caches one window per WindowName. The first OpenWindow loads the prefab from Resources under
 * AppConst.WindowPath, instantiates it under the UI root's window panel and stores it; later opens
 * reuse that instance. Init must run after GameManager's UIRoot is assigned, because it reads that
 * root's window panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour {
    Dictionary<WindowName, WindowBase> m_windowDic = new Dictionary<WindowName, WindowBase>();

    public static WindowManager Instance { get; private set; }
    public RectTransform m_Root { get; private set; }

    public void Init() {
        Instance = this;
        m_Root = GameManager.Instance.m_UIRoot.m_WindowPanel;
    }
    public T OpenWindow<T>(WindowName name) where T : WindowBase {
        WindowBase window;
        // A missing prefab logs an error and returns null without caching; a loaded window is
        // cached before its Init runs.
        if (!m_windowDic.TryGetValue(name, out window)) {
            GameObject prefab = Resources.Load<GameObject>(AppConst.WindowPath + name.ToString());
            if (prefab == null) {
                Debug.LogError(AppConst.WindowPath +"下不存在窗口预制体"+ name.ToString());
                return null;
            }
            window = Instantiate(prefab).GetComponent<WindowBase>();
            window.transform.SetParent(m_Root, false);
            m_windowDic.Add(name, window);
            window.Init(this,name);
        }
        window.Open();
        // The cast throws when the cached window is not a T.
        return (T)window;
    }
    public void CloseWindow(WindowName name,bool isDestroy=false) {
        WindowBase window;
        if (!m_windowDic.TryGetValue(name, out window)) {
            Debug.LogError("不存在可关闭窗口：" + name.ToString());
            return;
        }
        window.Close();
        // Destroying drops the cache entry so the next open loads the prefab again; otherwise the
        // instance is only deactivated and kept.
        if (isDestroy) {
            m_windowDic.Remove(name);
            Destroy(window.gameObject); }
        else {window.gameObject.SetActive(false); }
    }
    public T GetWindow<T>(WindowName name) where T:WindowBase {
        WindowBase window;
        // Returns only cached windows, and null with a warning for one never opened or already
        // destroyed.
        if(!m_windowDic.TryGetValue(name,out window)) {
            Debug.LogWarning("不存在已打开窗口：" + name.ToString());
            return null;
        }
        return (T)window;
    }
}
