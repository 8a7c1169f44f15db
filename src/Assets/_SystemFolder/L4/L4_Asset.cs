/*
 * Registers assets by name and loads or instantiates them either from Resources or from
 * AssetBundles downloaded at runtime. Add records each name's source type, target (a Resources
 * folder, or an AssetBundle name) and file name in parallel static dictionaries that every loader
 * reads. AddAssetBundleUrl maps bundle names to URLs for DownloadAssetBundle. Initialize must run
 * before any AssetBundle call, because the download, the IsDownLoaded check and bundle loads all
 * go through the loader component it creates.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class L4_Asset
{
    public enum AssetType
    {
        Resources,
        AssetBundle,
    }

    static Dictionary<string, AssetType> types = new Dictionary<string, AssetType>();
    static Dictionary<string, string> targets = new Dictionary<string, string>();
    static Dictionary<string, string> fileNames = new Dictionary<string, string>();

    static Dictionary<string, string> assetUrl = new Dictionary<string, string>();

    static private Dictionary<string, Type> typeofs = new Dictionary<string, Type>();
    /// <summary>
    /// Guards Initialize so that repeat calls keep the single loader object.
    /// </summary>
    static bool isInitialized = false;
    static L4_AssetBundleLoader assetBundleLoader;

    public static void Initialize()
    {
        if (isInitialized) { return; }
        GameObject _go = new GameObject("L4_AssetBundleLoader");
        // Keeping the loader object alive across scene loads keeps its downloaded bundles and any
        // running download coroutines.
        L4.DontDestroyOnLoad(_go);
        assetBundleLoader = _go.AddComponent<L4_AssetBundleLoader>();
        isInitialized = true;
    }

    /// <summary>
    /// For AssetBundle entries the target is the bundle name, which must match the name passed to
    /// DownloadAssetBundle. Re-adding a name overwrites every field except the stored Type, which
    /// changes only when a non-null type is passed.
    /// </summary>
    public static void Add(string assetName, AssetType assetType,  string target, string fileName = "" , Type type = null)
    {
        // An empty fileName falls back to the asset name, so Add("Enemy", Resources, "Prefabs")
        // loads "Prefabs/Enemy".
        if (string.IsNullOrEmpty(fileName)) { fileName = assetName; }

        if (L4_Asset.IsAdded(assetName))
        {
            Debug.LogWarning("L4.Asset:「" + assetName + "」は既にAddされています。AssetType「" + assetType + "」 target「" + target + "」で上書きされます");
        }

        types[assetName] = assetType;
        targets[assetName] = target;
        fileNames[assetName] = fileName;
        if (type != null) { typeofs[assetName] = type; }
    }

    static public bool IsAdded(string assetName)
    {
        return types.ContainsKey(assetName);
    }

    public static void AddAssetBundleUrl(string assetBundleName, string url)
    {
        if (assetUrl.ContainsKey(assetBundleName)) {
            Debug.LogWarning("L4_Asset.AddAssetBundleUrl:「" 
                + assetBundleName + "」は既に登録されています。"
                + "assetBundleName「"
                + assetBundleName 
                + "」 url" 
                + url 
                + "」で上書きされます");
        }
        assetUrl[assetBundleName] = url;
    }


    /// <summary>
    /// Unlike Load, an unregistered name throws here instead of logging and returning null.
    /// </summary>
    public static GameObject Instantiate(string fileName)
    {
        GameObject go = null;

        if (!types.ContainsKey(fileName))
        {
            throw new Exception("L4_Asset : [" + fileName + "] is not added!");
        }

        if (types[fileName] == AssetType.Resources)
        {
            string target = targets[fileName];
            // Ensures exactly one separator, so "Prefabs" and "Prefabs/" both become "Prefabs/"
            // before the file name is appended.
            if (target.Substring(target.Length - 1, 1) != "/") { target += "/"; }
            go = Resources.Load(target + fileNames[fileName], typeof(GameObject)) as GameObject;
            if (go == null)
            {
                Debug.LogWarning("L4_Asset:「" + fileName + "」は Resources.Load( " + target + fileName + " ) の結果Nullでした");
            }
        }
        else if (types[fileName] == AssetType.AssetBundle)
        {
            go = L4_Asset.LoadPrefab(fileName);
        }

        // Returns null when the prefab could not be loaded, for example when its bundle is not
        // downloaded yet.
        if (go == null) { return null; }

        return GameObject.Instantiate(go);
    }

    public static GameObject LoadPrefab(string fileName)
    {
        return L4_Asset.Load(fileName,typeof(GameObject)) as GameObject;
    }

    public static object Load(string fileName, Type loadType)
    {
        object obj = null;

        if (!types.ContainsKey(fileName))
        {
            Debug.LogError("L4_Asset:「" + fileName + "」はAddされていません！");
            return obj;
        }

        if (types[fileName] == AssetType.Resources)
        {
            string target = targets[fileName];
            if (target.Substring(target.Length - 1, 1) != "/") { target += "/"; }
            obj = Resources.Load(target + fileNames[fileName], loadType);
            if (obj == null)
            {
                Debug.LogWarning("L4_Asset:「" + fileName + "」は Resources.Load( " + target + fileName + " ) の結果Nullでした");
            }
        }
        else if (types[fileName] == AssetType.AssetBundle)
        {
            // The bundle must already be in the loader, so DownloadAssetBundle must have succeeded
            // first; otherwise null is returned.
            if (IsDownLoaded(targets[fileName]) == false)
            {
                Debug.LogWarning("L4_Asset:「" + targets[fileName] + "」は ダウンロードされていません");
                return null;
            }
            obj = assetBundleLoader.GetLoadedBundles(targets[fileName],fileNames[fileName], loadType);
        }

        return obj;
    }

    // マルチスプライト属性を付与した画像から単体の画像を取得する
    static Dictionary<string, Dictionary<string,Sprite> > multiSpriteCache = new Dictionary<string, Dictionary<string, Sprite>>();
    /// <summary>
    /// The first call per fileName loads every sprite once and caches them by sprite name; later
    /// calls read only the cache. An unregistered fileName or an unknown spriteName throws
    /// KeyNotFoundException.
    /// </summary>
    public static Sprite LoadMultipleSprite(string fileName, string spriteName)
    {
        
        if (!multiSpriteCache.ContainsKey(fileName))
        {
            Sprite[] sprites = new Sprite[0];

            if (types[fileName] == AssetType.Resources)
            {
                string target = targets[fileName];
                if (target.Substring(target.Length - 1, 1) != "/") { target += "/"; }
                sprites = Resources.LoadAll<Sprite>(target + fileNames[fileName]);
            }
            else if (types[fileName] == AssetType.AssetBundle)
            {
                if (IsDownLoaded(targets[fileName]) == false)
                {
                    Debug.LogWarning("L4_Asset:「" + targets[fileName] + "」は ダウンロードされていません");
                    return null;
                }
                // For AssetBundle entries, all sprites in the whole bundle are collected and the
                // registered file name is not used.
                sprites = assetBundleLoader.GetLoadedBundlesAllSprite(targets[fileName]);
            }


            multiSpriteCache[fileName] = new Dictionary<string, Sprite>();
            // Sprites sharing a name overwrite each other, so the last one loaded wins. An empty
            // result is cached as well, so later calls do not reload.
            foreach (var sprite in sprites)
            {
                multiSpriteCache[fileName][sprite.name] = sprite;
            }
        }

        return multiSpriteCache[fileName][spriteName];
    }

    /// <summary>
    /// Needs the URL registered with AddAssetBundleUrl. If it is missing, errorAction runs at once.
    /// Otherwise the callbacks run later, from the loader's coroutine.
    /// </summary>
    public static void DownloadAssetBundle(string assetBundleName, Action loadingAction, Action successAction, Action errorAction, int version = 1)
    {
        if (!assetUrl.ContainsKey(assetBundleName))
        {
            Debug.LogWarning("L4_Asset.DownloadAssetBundle:「"
                + assetBundleName
                + "」はURLが登録されていません");
            errorAction();
            return;
        }

        assetBundleLoader.StartCoroutine(assetBundleLoader.LoadAssetBundleFromWWW(assetBundleName,
            assetUrl[assetBundleName],
            loadingAction,
            successAction,
            errorAction,
            version));
    }

    // アセットバンドルのダウンロード完了しているか
    public static bool IsDownLoaded(string assetBundleName)
    {
        return assetBundleLoader.IsDownLoaded(assetBundleName);
    }

    // マルチプラットフォーム対応のリソースURLを含めたURL
    public static string MultiPlatformAssetUrl(string baseUrl)
    {
        // Returns the base URL unchanged.
        return baseUrl;
    }
}
