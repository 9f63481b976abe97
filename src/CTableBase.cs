using UnityEngine;

/// <summary>
/// Loads the table file GameData/DataTable/&lt;path&gt; and hands its rows to ParseDataFromNDT.
/// bResources picks the loader: true reads it from Resources, false from the file asset bundle.
/// A missing file is logged by ResourceLoad and nothing is parsed.
/// </summary>
public class CTableBase
{
	public CTableBase()
	{
	}

	public CTableBase(string path, bool bResources)
	{
		Construct(path, bResources);
	}

	protected bool Construct(string path, bool bResources = true)
	{
		string filePath = DefinePath.DataTablePath + path;
		TextAsset textAsset = bResources ? ResourceLoad.LoadTextFile(filePath) : ResourceLoad.LoadTextFile_FileAssetBundle(filePath);
		if (textAsset == null)
			return false;

		return ParseDataFromNDT(new CDataReader(textAsset.bytes));
	}

	public virtual bool ParseDataFromNDT(CDataReader dr)
	{
		return true;
	}
}
