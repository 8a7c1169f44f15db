/*
 * Downloads AssetBundles through Unity's WWW cache in a coroutine, keeps each loaded bundle in a
 * dictionary keyed by bundle name, and serves individual assets or all sprites from those bundles.
 * Lookups for names that are not loaded return null instead of throwing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class L4_AssetBundleLoader : MonoBehaviour
{
    /// <summary>
    /// A bundle is added only after a successful download, so presence in this map is what
    /// IsDownLoaded reports.
    /// </summary>
    Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();

    // ファイルのダウンロード
    public IEnumerator LoadAssetBundleFromWWW(string assetBundleName, string url, Action loadingAction, Action successAction, Action errorActoin,int version = 1)
    {
        // すでに読み込まれていたら完了
        if (loadedBundles.ContainsKey(assetBundleName))
        {
            successAction();
            yield break;
        }

        // LoadFromCacheOrDownload needs the cache system to be ready, so the coroutine waits frame
        // by frame until it is.
        while (!Caching.ready) { yield return null; }

        Debug.Log("L3_Asset " + assetBundleName + " のダウンロードを開始します");
        // The version number decides whether a cached copy is reused or downloaded again.
        // Disposing the WWW leaves the extracted bundle stored in the map.
        using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
        {
            while (!www.isDone)
            {
                // loadingAction runs once per frame while the download is in progress, which suits
                // progress display.
                loadingAction();
                yield return null;
            }
            if (www.error != null)
            {
                Debug.LogError("L3_Asset " + assetBundleName + " のダウンロードに失敗しました");
                errorActoin();
                yield break;
            }
            // A download can finish without error yet hold no usable bundle, so this case is also
            // reported as a failure.
            if (www.assetBundle == null)
            {
                Debug.LogError("L3_Asset " + assetBundleName + " のダウンロードに失敗しました");
                errorActoin();
                yield break;
            }
            loadedBundles[assetBundleName] = www.assetBundle;
            Debug.Log("L3_Asset " + assetBundleName + " のダウンロードが完了しました");
            successAction();
        }
    }

    // アセットを取得
    public object GetLoadedBundles(string assetBundleName, string fileName, Type loadType = null)
    {
        if (!loadedBundles.ContainsKey(assetBundleName))
        {
            return null;
        }

        // With no type given, the asset is loaded by name alone.
        if (loadType == null) { return loadedBundles[assetBundleName].LoadAsset(fileName); }
        return loadedBundles[assetBundleName].LoadAsset(fileName, loadType);
    }

    // アセットを取得
    public Sprite[] GetLoadedBundlesAllSprite(string assetBundleName)
    {
        if (!loadedBundles.ContainsKey(assetBundleName))
        {
            return null;
        }

        var assets = loadedBundles[assetBundleName].LoadAllAssets(typeof(Sprite));
        List<Sprite> sprites = new List<Sprite>();
        foreach (var asset in assets)
        {
            sprites.Add((Sprite)asset);
        }

        return sprites.ToArray();
    }

    public bool IsDownLoaded(string name)
    {
        return loadedBundles.ContainsKey(name);
    }
}
