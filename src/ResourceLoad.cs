/*
 * Loads assets by path, either through Resources.Load or from an asset bundle file packed inside
 * the application's assets, and casts them to the wanted type. Each typed loader goes through
 * LoadObject. It returns null and logs an error both when nothing is found and when the asset has
 * another type.
 */
using UnityEngine;

/// <summary>
/// 리소스 로드 클래스
/// </summary>
public class ResourceLoad
{
    static private Object LoadObject(string filePath)
    {
        // Resources.Load returns null for a path with no asset. That case is logged here, so the
        // typed loaders only need a null check.
        Object loadObject = Resources.Load(filePath);
        if (loadObject == null)
        {
            MessageManager.LogError(string.Format("{0}{1}",filePath, " - Load Fail"));
        }
        return loadObject;
    }

    static public AssetBundle LoadAssetBundle_File(string filePath)
    {
        // Builds a jar:file path into the assets folder of the application package, then appends
        // "/" plus the path plus ".assetbundle". For example, "table/item" ends in
        // "assets/table/item.assetbundle".
        string loadFilePath = "jar:file://" + Application.dataPath + "!/assets";
        loadFilePath += "/" + filePath + ".assetbundle";
        WWW eventAssetBundle = new WWW(loadFilePath);
        AssetBundle retRes = eventAssetBundle.assetBundle;
        if (retRes == null)
        {
            MessageManager.LogError(string.Format("{0}{1}", loadFilePath, " - LoadAssetBundle_File Fail"));
        }
        return retRes;
    }

    static public TextAsset LoadTextFile(string filePath)
    {
        Object loadObject = LoadObject(filePath);
        if (loadObject == null)
            return null;
        // The as cast gives null rather than throwing when the asset at this path is not a
        // TextAsset.
        TextAsset retRes = loadObject as TextAsset;
        if (retRes == null)
        {
            MessageManager.LogError(string.Format("{0}{1}", filePath, " - TextAsset Fail"));
        }
        return retRes;
    }

    static public TextAsset LoadTextFile_FileAssetBundle(string filePath)
    {
        AssetBundle loadObject = LoadAssetBundle_File(filePath);
        if (loadObject == null)
            return null;
        // Only the bundle's main asset is read.
        TextAsset retRes = loadObject.mainAsset as TextAsset;
        // Unload(false) releases the bundle but keeps the objects already loaded from it, so the
        // returned TextAsset stays usable.
        loadObject.Unload(false);
        if (retRes == null)
        {
            MessageManager.LogError(string.Format("{0}{1}", filePath, " - TextAsset Fail"));
        }
        return retRes;
    }

    static public Font LoadFont(string filePath)
    {
        Object loadObject = LoadObject(filePath);
        if (loadObject == null)
            return null;
        Font retRes = loadObject as Font;
        if (retRes == null)
        {
            MessageManager.LogError(string.Format("{0}{1}", filePath, " - TextAsset Fail"));
        }
        return retRes;
    }

    static public Texture2D LoadTexture2D(string filePath)
    {
        Object loadObject = LoadObject(filePath);
        if (loadObject == null)
            return null;
        Texture2D retRes = loadObject as Texture2D;
        if (retRes == null)
        {
            MessageManager.LogError(string.Format("{0}{1}", filePath, " - LoadTexture2D Fail"));
        }
        return retRes;
    }

    static public AudioClip LoadAudio(string filePath)
    {
        Object loadObject = LoadObject(filePath);
        if (loadObject == null)
            return null;
        AudioClip retRes = loadObject as AudioClip;
        if (retRes == null)
        {
            MessageManager.LogError(string.Format("{0}{1}", filePath, " - LoadTexture2D Fail"));
        }
        return retRes;
    }
}
