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
        Coroutine temp = StartCoroutine(action);
        m_Coroutines.Add(name, temp);
    }
    public void RemoveCoroutine(string name)
    {
        Coroutine temp;
        if (m_Coroutines.TryGetValue(name, out temp))
        {
            StopCoroutine(temp);
            m_Coroutines.Remove(name);
        }
    }
}
