using UnityEngine;
using System.Collections;

/// <summary>
/// Downloads content with Unity's WWW class inside coroutines and reports each result through
/// events tagged with a caller-supplied type number. DownloadFromCache goes through the versioned
/// cache and passes on the AssetBundle. DownloadFromWWW makes a plain request and passes the WWW
/// object itself. Each event is raised only when a handler is attached.
/// </summary>
public class UnityPatchSystem {

    public delegate void DownLoadSuccess(int type, AssetBundle ab);
    public event DownLoadSuccess CacheSuccessEvent;

    public delegate void DownLoadFail(int type, string errorMessage);
    public event DownLoadFail CacheFailEvent;

    public delegate void DownLoadWWWSuccess(int type, WWW www);
    public event DownLoadWWWSuccess WWWSuccessEvent;

    public delegate void DownLoadWWWFail(int type, string errorMessage);
    public event DownLoadWWWFail WWWFailEvent;

    public UnityPatchSystem()
    {

    }

    /// <summary>
    /// Can clear the whole cache before setting the disk space limit, in bytes.
    /// </summary>
    public UnityPatchSystem(bool isRemoveCache, long memoryMax)
    {

        if (isRemoveCache)
            Caching.CleanCache();

        Caching.maximumAvailableDiskSpace = memoryMax;
    }


    public IEnumerator DownloadFromCache(int type, string url, int version)
    {
        // A cached bundle is reused when url and version match, and is downloaded otherwise, so
        // raising version forces a fresh download. Both methods are iterators and must run via
        // StartCoroutine on a MonoBehaviour.
        using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
        {
            yield return www;
            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    if (CacheSuccessEvent != null)
                        CacheSuccessEvent(type, www.assetBundle);
                }
                else
                {
                    if (CacheFailEvent != null)
                        CacheFailEvent(type, www.error);
                }
            }
        }
    }

    public IEnumerator DownloadFromWWW(int type, string url)
    {
        using (WWW www = new WWW(url))
        {
            // The using block disposes the WWW once the handlers return, so WWWSuccessEvent
            // handlers must read its data before returning rather than keep the object.
            yield return www;
            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    if (WWWSuccessEvent != null)
                        WWWSuccessEvent(type, www);
                }
                else
                {
                    if (WWWFailEvent != null)
                        WWWFailEvent(type, www.error);
                }
            }
        }
    }
}
