using System;
using UnityEngine;

[Serializable]
public class // DestroyOnTrailsDestroyed //
DestroyOnTrailsDestroyed : MonoBehaviour // destroy attached effect when all trails are gone //
{
    public bool continousRefresh = false;
    TrailRenderer[] trails;

    void Awake()
    {
        // Cached once, so trails added after Awake are not watched in this mode.
        trails = GetComponentsInChildren<TrailRenderer>();
    }
    void Start()
    {
 
    }

    void Update()
    {
        if (!continousRefresh)
        {
            bool allChildrenAreDead = true;
            for (int i = 0; i < trails.Length; ++i)
            {
                // Destroyed Unity objects compare equal to null, so entries read null once their
                // trails are gone. With no trails at Awake, the first Update destroys the object.
                if (trails[i] != null)
                {
                    allChildrenAreDead = false;
                    break;
                }
            }
            if (allChildrenAreDead)
            {
                Destroy(gameObject);
            }
        }
        else// use this option if the trails might be used by frequency reuse or something
        {
            // Re-queries every frame, which also catches trails added or re-parented after Awake.
            if (GetComponentsInChildren<TrailRenderer>().Length == 0)
            {
                Destroy(gameObject);
            }
        }

    }

}
