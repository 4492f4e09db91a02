using UnityEngine;
using System.Collections.Generic;

// Clones a hidden row prefab beside itself until rows holds count, shows the first count rows and hides the rest.
public static class UIRows
{
    public static void Show<T>(List<T> rows, T prefab, int count) where T : Component
    {
        prefab.gameObject.SetActive(false);

        while (rows.Count < count)
        {
            GameObject go = GameObject.Instantiate(prefab.gameObject) as GameObject;
            go.transform.parent = prefab.transform.parent;
            go.transform.localScale = Vector3.one;
            rows.Add(go.GetComponent<T>());
        }

        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].gameObject.SetActive(i < count);
        }
    }
}
