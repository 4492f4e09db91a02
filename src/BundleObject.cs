/*
 * Holds one AssetBundle reference; Clone returns a new wrapper around the same bundle, not a copy
 * of the bundle.
 */
using UnityEngine;

public class BundleObject
{
    private AssetBundle mStorageBundle;

	public BundleObject(AssetBundle ab)
	{
        mStorageBundle = ab;
	}

    public AssetBundle GetBundle()
    {
        return mStorageBundle;
    }

    public object Clone()
    {
        BundleObject tmpBundleClone = new BundleObject(mStorageBundle);
        return tmpBundleClone;
    }
}
