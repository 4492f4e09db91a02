/*
 * Caches assets taken from the bundle manager. LoadAtlasFromBundle and LoadPDatFromBundle must run
 * before the getters, which only read the cached fields and dictionary. Every club or face lookup
 * returns the single loaded atlas, whatever index it is given.
 */
using UnityEngine;
using System.Collections.Generic;

// Serves the patched "Atlas" bundle's club and face atlases and the "PDat" bundle's recorded matches.
public class ResourcesMgr
{
    private UIAtlas mClubAtlas;
    private UIAtlas mFaceAtlas;
    private Dictionary<string, TextAsset> mPDatas = new Dictionary<string, TextAsset>();

    public void LoadAtlasFromBundle()
    {
        AssetBundle atlasBundle = Singleton<AppMgr>.Instance.BundleMgr.GetAssetBundle("Atlas");
        mClubAtlas = atlasBundle.LoadAsset<UIAtlas>("Club");
        mFaceAtlas = atlasBundle.LoadAsset<UIAtlas>("Face");
    }

    public void LoadPDatFromBundle()
    {
        // Every name RoundMgr.RunRound builds: result + lane + reaction 1..5.
        foreach (string result in new[] { "1win_", "1lose_" })
            foreach (string lane in new[] { "top", "jg", "mid", "adc", "sup" })
                for (int i = 1; i <= 5; i++)
                    mPDatas[result + lane + i] = Singleton<AppMgr>.Instance.BundleMgr.GetAssetFromBundle("PDat", result + lane + i) as TextAsset;
    }

    public TextAsset GetPData(string name)
    {
        // The indexer throws KeyNotFoundException for a name that was never loaded; a loaded name
        // whose asset is not a TextAsset maps to null.
        return mPDatas[name];
    }

    public UIAtlas GetClubAtlas(int leagueIdx)
    {
        return mClubAtlas;
    }

    public UIAtlas GetClubAtlasFromClubIdx(int clubIdx)
    {
        // Rounds the club index down to its hundred, so 1203 becomes 1200, before asking
        // GetClubAtlas.
        return GetClubAtlas(clubIdx / 100 * 100);
    }

    public UIAtlas GetFaceAtlasFromIdx(int faceType)
    {
        return mFaceAtlas;
    }

    public string GetLeagueTypeToString(int leagueType)
    {
        // League type 0 gives "League"; any other type gives an empty string.
        return leagueType == 0 ? "League" : string.Empty;
    }
}
