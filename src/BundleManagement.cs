/*
 * Keeps loaded Unity asset bundles in a dictionary keyed by a caller-chosen name, each wrapped in
 * a BundleObject. Callers register a bundle with SetBundleAtAsset, read assets or the bundle
 * itself by that name, and release it with UnloadBundle; every getter checks the key first and
 * returns null for an unregistered name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BundleManagement  
{
    Dictionary<string, BundleObject> bundles;

	public BundleManagement()
	{
        bundles = new Dictionary<string, BundleObject>();
	}

    public bool IsBundleLoaded(string bundleName)
    {
        return bundles.ContainsKey(bundleName);
    }

    public string GetTableFromBundle(string tableName)
    {
        // The "Table" bundle must be registered first, because a null result from
        // GetAssetFromBundle reaches ToString; the same holds for "LanTable" below.
        return GetAssetFromBundle("Table", tableName).ToString();
    }

    public string GetLanTableFromBundle(string tableName)
    {
        return GetAssetFromBundle("LanTable", tableName).ToString();
    }

    public UnityEngine.Object GetAssetFromBundle(string bundleName, string assetName)
    {
        if (!IsBundleLoaded(bundleName))
            return null;

        return bundles[bundleName].GetBundle().LoadAsset(assetName);
    }

    public AssetBundle GetAssetBundle(string bundleName)
    {
        if (!IsBundleLoaded(bundleName))
            return null;

        return bundles[bundleName].GetBundle();
    }

    public BundleObject GetAssetObject(string bundleName)
    {
        if (!IsBundleLoaded(bundleName))
            return null;

        return bundles[bundleName];
    }

	public  void SetBundleAtAsset(AssetBundle ab, string bundleName)
	{
        BundleObject tmpBundle = new BundleObject(ab);
        // Dictionary.Add throws ArgumentException for a name already present, so a bundle must be
        // unloaded before its name is reused.
        bundles.Add(bundleName, tmpBundle);
	}

	public void UnloadBundle(string bundleName)
	{
        foreach (var bundle in bundles)
        {
            if (bundle.Key.Equals(bundleName))
            {
                // Unload(false) frees the bundle's own data but leaves assets already loaded from
                // it in memory; removing an unknown name afterwards does nothing.
                bundle.Value.GetBundle().Unload(false);
            }
        }
        bundles.Remove(bundleName);
	}
	
}
