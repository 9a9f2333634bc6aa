/*
 * Runs coroutines under string keys so a caller can cancel or replace one by name. Adding under an
 * existing name stops the earlier coroutine first, so at most one is tracked per key. Removing an
 * unknown name does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoroutineManager : MonoBehaviour
{
    public static CoroutineManager Instance { get; private set; }

    Dictionary<string, Coroutine> m_Coroutines = new Dictionary<string, Coroutine>();

    public void Init()
    {
        Instance = this;
    }

    public void AddCoroutine(string name, IEnumerator action)
    {
        RemoveCoroutine(name);
        m_Coroutines.Add(name, StartCoroutine(action));
    }
    public void RemoveCoroutine(string name)
    {
        Coroutine coroutine;
        if (m_Coroutines.TryGetValue(name, out coroutine))
        {
            StopCoroutine(coroutine);
            m_Coroutines.Remove(name);
        }
    }
}
