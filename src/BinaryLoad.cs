/*
 * Loads game data and assets for a Unity project from several places: Resources, AssetBundle files
 * under streaming assets (either mounted ahead of time or opened for a single request), the
 * GameResource folder beside the data folder, and plain files. Most typed loaders chain these
 * sources and take the first non-null result. Asset-bundle lookups try variant bundles suffixed _9
 * down to _0 before the plain one. Several loaders record in errorLoad where they last found
 * something. The class also serializes objects with BinaryFormatter (optionally gzip-compressed),
 * LitJson and MessagePack, builds textures and sprites from raw image bytes, and replaces or
 * destroys the sprites held by renderers and images.
 */
using MsgPack;
using Ionic.Zlib;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class BinaryLoad
{
	public enum LoadType
	{
		GameBundles = 0,  // 旧リソース格納場所
		AssetBundle = 1,
		Resources = 2,
		GameResource = 3, // 生リソースフォルダ
		StreamingAssets = 4, // 生リソース

		Auto = 5,

		Tempo = 6,

		Text = 7,
	}

	/// <summary>
	/// Folder named GameResource in the parent directory of the data folder. The GameResource text
	/// mode reads from it, and textures fall back to loose files here.
	/// </summary>
	public static string dataRootRes
	{
		get
		{
			return Path.GetDirectoryName(Application.dataPath) + "/GameResource";
		}
	}

	public static string dataRoot
	{
		get
		{
			return Application.streamingAssetsPath;
		}
	}

	public static string dataRootAs
	{
		get
		{
			return Application.dataPath + "/GameBundles";
		}
	}

	public static string dataRootAsA
	{
		get
		{
			return "Assets/GameBundles";
		}
	}

	/// <summary>
	/// DebugLog prints only when this is 0, so with the initial value of 1 those messages are
	/// dropped.
	/// </summary>
	private static int logLevel = 1;

	public static void DebugLog( string s )
	{
		if ( logLevel == 0 )
		{
			UnityEngine.Debug.Log( s );
		}
	}

	/// <summary>
	/// Reads a TextAsset from Resources and calls call once per data line with its fields. A tab
	/// anywhere in the line takes precedence over commas, so '1\tA,B' yields ['1', 'A,B']. Lines
	/// starting with a tab, a comma or '#' are skipped, as are lines with neither delimiter, such
	/// as blank lines. A missing asset leaves tx null, and reading tx.text then throws.
	/// </summary>
	public static void LoadCsv(string fn, System.Action<string[]> call)
	{
		TextAsset tx = Resources.Load<TextAsset>(fn);

		StringReader reader = new StringReader(tx.text);
		while ( reader.Peek() != -1 )
		{
			string s = reader.ReadLine();
			if (s.IndexOf("\t") == 0 || s.IndexOf(",") == 0 || s.IndexOf("#") == 0)
			{

			}
			else
			{
				if (s.Contains("\t"))
				{
					string[] list = s.Split('\t');
					call(list);
				}
				else if (s.Contains(","))
				{
					string[] list = s.Split(',');
					call(list);
				}
			}
		}
	}

	/// <summary>
	/// Reads a TextAsset's bytes from patchdata.unity3d in streaming assets. Only the file name of
	/// fn is kept, so 'x/y/z.bytes' maps to the asset Assets/GameBundles/patchdata/z.bytes. Returns
	/// null when the bundle or the asset is missing.
	/// </summary>
	public static byte[] LoadFromPatchToBinary( string fn )
	{
		string ph = Path.GetFileName(fn);

		string ba = dataRoot + "/patchdata.unity3d";
		string fileName = dataRootAsA + "/patchdata/" + ph;

		DebugLog( "LoadFromPatchToType= " + fileName );

		TextAsset obj = LoadFromAssetBundleExecute<TextAsset>( ba, fileName );
		if ( obj != null ) return obj.bytes;

		return null;
	}

	/// <summary>
	/// Same patch-bundle lookup as LoadFromPatchToBinary, but returns the asset itself as T.
	/// </summary>
	public static T LoadFromPatchToType<T>( string fn ) where T : class
	{
		string ph = Path.GetFileName(fn);

		string ba = dataRoot + "/patchdata.unity3d";
		string fi = dataRootAsA + "/patchdata/" + ph;

		DebugLog( "LoadFromPatchToType= " + fi );

		return LoadFromAssetBundleExecute<T>( ba, fi );
	}

	// AssetBundleのパス名とアセットバンドル保持
	private static Dictionary<string, AssetBundle> assetBundleDB = new Dictionary<string, AssetBundle>();

	/// <summary>
	/// Opens &lt;assetName&gt;.unity3d from streaming assets and keeps it open under the key
	/// assetName. The key must be the bundle file name without extension so that CheckAssetBundleDB
	/// matches it later. Names already mounted and files that don't exist are ignored.
	/// </summary>
	public static void MountAssetBundle(string assetName)
	{
		string file = dataRoot + "/" + assetName + ".unity3d";

		if (!assetBundleDB.ContainsKey(assetName) && File.Exists(file))
		{
			assetBundleDB[assetName] = AssetBundle.LoadFromFile(file);
		}
	}

	// アセットバンドルのアンマウント
	public static void UnmountAssetBundle(string assetName, bool b)
	{
		if (assetBundleDB.ContainsKey(assetName))
		{
			// Unload(true) also destroys objects already loaded from the bundle, while false
			// leaves them alive. Names that were never mounted are ignored.
			assetBundleDB[assetName].Unload(b);
			assetBundleDB.Remove(assetName);
		}
	}

	//アセットバンドルの存在をチェック
	public static bool CheckAssetBundleDB(string assetName)
	{
		// Keys are bare bundle names, so a full path such as '.../data_3.unity3d' is reduced to
		// 'data_3' before the lookup.
		return assetBundleDB.ContainsKey(Path.GetFileNameWithoutExtension(assetName));
	}

	// すべてのアセットバンドルをアンマウント
	public static void UnmountAssetBundle(bool b)
	{
		// Iterates over a copy because removing entries while enumerating the dictionary itself
		// would throw.
		foreach(KeyValuePair<string, AssetBundle> pair in new List<KeyValuePair<string, AssetBundle>>(assetBundleDB))
		{
			pair.Value.Unload(b);
			assetBundleDB.Remove(pair.Key);
		}
	}

	/// <summary>
	/// Name of the source of the last successful load: 'AssetBundle', 'Resources' or 'Text'. Failed
	/// loads leave it unchanged.
	/// </summary>
	public static string errorLoad = string.Empty;

	/// <summary>
	/// Loads filePath as T from the bundle file assetPath. A mounted bundle is used and stays open;
	/// otherwise the file is opened for this one request and closed again. Returns null when the
	/// bundle file or the asset is absent, or when the asset is not a T.
	/// </summary>
	public static T LoadFromAssetBundleExecute<T>(string assetPath, string filePath) where T : class
	{
		T obj = null;
		if (CheckAssetBundleDB(assetPath))
		{
			obj = assetBundleDB[Path.GetFileNameWithoutExtension(assetPath)].LoadAsset(filePath, typeof(T)) as T;
			if (obj != null)
			{
				errorLoad = "AssetBundle";
			}
		}
		else
		{
			if ( File.Exists( assetPath ) )
			{
				AssetBundle ab = AssetBundle.LoadFromFile(assetPath);
				if ( ab != null )
				{
					obj = ab.LoadAsset(filePath, typeof(T)) as T;
					if (obj != null)
					{
						errorLoad = "AssetBundle";
					}
					// Unload(false) closes the temporary bundle but keeps obj usable for the
					// caller.
					ab.Unload(false);
				}
			}
			else
			{
				Debug.LogWarning( assetPath + "がありません" );
			}
		}

		return obj;
	}

	/// <summary>
	/// Loads the raw bytes of fn from asset bundles, but only if a LANG_JP.bytes asset exists in
	/// the bundle for the same directory. Without it, the method logs an error and returns null
	/// without looking for fn. Variant bundles are tried from _9 down to _0 and then the unsuffixed
	/// one, so the highest-numbered bundle that holds the file wins.
	/// </summary>
	public static byte[] LoadFromAssetBundleToBinary( string fn )
	{
		string fs = Path.GetDirectoryName(fn);
		fs += "/LANG_JP.bytes";

		byte[] obj2 = LoadFromAssetBundleToBinaryAdd(fs, string.Empty);
		if ( obj2 == null )
		{
			Debug.LogError( "LANG_LOCK= " + fs );
			return null;
		}

		byte[] obj = null;
		if (obj == null)
		{
			for (int i = 9; i >= 0; i--)
			{
				if (obj == null)
				{
					obj = LoadFromAssetBundleToBinaryAdd(fn, "_" + i);
				}
			}
		}

		if (obj == null)
		{
			obj = LoadFromAssetBundleToBinaryAdd(fn, string.Empty);
		}

		return obj;
	}

	/// <summary>
	/// Maps fn to a bundle file and an asset name, inserting tk after the directory. Example: fn
	/// 'Data/table.bytes' with tk '_3' gives the bundle &lt;streaming assets&gt;/data_3.unity3d and
	/// the asset Assets/GameBundles/Data_3/table.bytes. Only the bundle name is lower-cased.
	/// </summary>
	public static byte[] LoadFromAssetBundleToBinaryAdd( string fn, string tk = "" )
	{
		string ph = Path.GetFileName(fn);

		string ba = dataRoot + "/" + Path.GetDirectoryName(fn).ToLower() + tk + ".unity3d";
		string fi = dataRootAsA + "/" + Path.GetDirectoryName(fn) + tk + "/" + ph;

		DebugLog( "LoadFromAssetBundleToBinary.Unity3d(" + tk + ")= " + fn );

		TextAsset obj = LoadFromAssetBundleExecute<TextAsset>( ba, fi );
		if ( obj != null ) return obj.bytes;

		return null;
	}

	public static byte[] LoadFromReadAllBytesToBinary(string path, string fn)
	{
		byte[] obj = null;
		if (obj == null)
		{
			obj = LoadFromReadAllBytesToBinaryAdd(path, fn, string.Empty);
		}

		return obj;
	}

	public static byte[] LoadFromReadAllBytesToBinaryAdd(string path, string fn, string tk = "")
	{
		string fn2 = path + "/" + Path.GetDirectoryName(fn) + tk + "/" + Path.GetFileName(fn);

		byte[] obj = null;
		if ( System.IO.File.Exists(fn2) )
		{
			byte[] tx = System.IO.File.ReadAllBytes(fn2);
			if ( tx != null )
			{
				Debug.Log( "LoadFromReadAllBytesToBinary= " + fn2 );
				obj = tx;
			}
		}
		else
		{
			Debug.Log( "!LoadFromReadAllBytesToBinary= " + fn2 );
		}
		return obj;
	}

	//---------------------------------

	public static byte[] LoadFromGameBundlesToBinary( string fn )
	{
		return null;
	}

	public static byte[] LoadFromGameBundlesToBinaryAdd( string fn, string tk = "" )
	{
		return null;
	}

	//---------------------------------

	public static byte[] LoadBytes(string fn, LoadType md)
	{
		// Tries sources in a fixed order and stops at the first hit: asset bundles (subject to the
		// LANG_JP.bytes check), Resources, GameBundles, then a loose file under streaming assets.
		// md does not affect the order.
		byte[] obj = null;

		obj = LoadFromAssetBundleToBinary(fn);
		if (obj == null)
		{
			obj = LoadFromResourcesToBytes(fn);
		}

		if (obj == null)
		{
			obj = LoadFromGameBundlesToBinary(fn);
		}

		if ( obj == null )
		{
			obj = LoadFromReadAllBytesToBinary( dataRoot, fn );
		}

		if (obj == null)
		{
			Debug.LogError("ロード失敗= " + fn);
		}

		return obj;
	}

	//---------------------------------

	public static string LoadFromAnyToText( string ph, string fn )
	{
		// Returns null when the file is missing, whereas the one-argument overload returns an
		// empty string.
		string p = ph + "/" + fn;
		if (File.Exists(p))
		{
			string tx = System.IO.File.ReadAllText(p);
			if (tx != null)
			{
				DebugLog("LoadFromAnyToText= " + p);
				return tx;
			}
		}
		DebugLog("!LoadFromAnyToText= " + p);
		return null;
	}
	/// <summary>
	/// Reads fn as text and records 'Text' in errorLoad. A missing file logs a warning and yields
	/// string.Empty.
	/// </summary>
	public static string LoadFromAnyToText(string fn)
	{
		string p = fn;
		if ( File.Exists( p ) )
		{
			string tx = System.IO.File.ReadAllText( p );
			if ( tx != null )
			{
				errorLoad = "Text";
			}
			return tx;
		}
		Debug.LogWarning( "ファイルが見つかりません= " + p );
		return string.Empty;
	}

	/// <summary>
	/// Loads text from the single source selected by md, with no fallback. The asset modes return
	/// null when nothing is found, and the disk modes return an empty string for a missing file.
	/// Auto, Tempo and Text fall through to null.
	/// </summary>
	public static string LoadText(string fn, LoadType md)
	{
		TextAsset obj = null;

		switch (md)
		{
			case LoadType.GameBundles:
				obj = LoadFromGameBundlesToType<TextAsset>(fn);
				if (obj != null)
				{
					return obj.text;
				}
				return null;

			case LoadType.AssetBundle:
				obj = LoadFromAssetBundleToType<TextAsset>(fn);
				if (obj != null)
				{
					return obj.text;
				}
				return null;

			case LoadType.Resources:
				obj = LoadFromResourcesToType<TextAsset>(fn);
				if (obj != null)
				{
					return obj.text;
				}
				return null;

			case LoadType.GameResource:
				return LoadFromAnyToText(BinaryLoad.dataRootRes + "/" + fn);

			case LoadType.StreamingAssets:
				return LoadFromAnyToText(BinaryLoad.dataRoot + "/" + fn);
		}
		return null;
	}

	//---------------------------------

	public static T LoadFromAssetBundleToType<T>( string fn ) where T : class
	{
		// Tries the variant bundles _9 down to _0 and then the unsuffixed bundle, and the first
		// bundle holding the asset wins. Unlike LoadFromAssetBundleToBinary, there is no
		// LANG_JP.bytes check.
		T obj = null;

		if (obj == null)
		{
			for (int i = 9; i >= 0; i--)
			{
				if (obj == null)
				{
					obj = LoadFromAssetBundleToTypeAdd<T>(fn, "_" + i);
				}
			}
		}

		if ( obj == null )
		{
			obj = LoadFromAssetBundleToTypeAdd<T>( fn, string.Empty ); 
		}

		return obj;
	}

	/// <summary>
	/// Builds the same bundle and asset names as LoadFromAssetBundleToBinaryAdd and loads the asset
	/// as T. It logs through Debug.Log directly, so the message appears whatever logLevel is.
	/// </summary>
	public static T LoadFromAssetBundleToTypeAdd<T>(string fn, string tk = "") where T : class
	{
		string ph = Path.GetFileName(fn);

		string ba = dataRoot + "/" + Path.GetDirectoryName(fn).ToLower() + tk + ".unity3d";
		string fi = dataRootAsA + "/" + Path.GetDirectoryName(fn) + tk + "/" + ph;

		Debug.Log("LoadFromAssetBundleToTypeAdd(" + tk + ")= " + fi);

		return LoadFromAssetBundleExecute<T>(ba, fi);
	}

	//---------------------------------

	public static T LoadFromGameBundlesToType<T>( string fn ) where T : class
	{
		T obj = null;

		if (obj == null)
		{
			for (int i = 9; i >= 0; i--)
			{
				if (obj == null)
				{
					obj = LoadFromGameBundlesToTypeAdd<T>(fn, "_" + i);
				}
			}
		}

		if ( obj == null )
		{
			obj = LoadFromGameBundlesToTypeAdd<T>( fn, string.Empty ); 
		}

		return obj;
	}

	public static T LoadFromGameBundlesToTypeAdd<T>(string fn, string tk = "") where T : class
	{
		return null;
	}

	//---------------------------------

	public static T LoadFromResourcesToType<T>(string fileName) where T : class
	{
		// Resources paths carry no extension, so 'ui/icon.png' becomes 'ui/icon'. A null result
		// also covers an asset that exists but is not a T.
		string fn = Path.ChangeExtension(fileName, null);
		T obj = null;
		obj = Resources.Load(fn, typeof(T)) as T;
		if (obj != null)
		{
			errorLoad = "Resources";
		}
		return obj;
	}

	public static byte[] LoadFromResourcesToBytes(string fileName)
	{
		byte[] bytes = null;
		TextAsset text = LoadFromResourcesToType<TextAsset>(fileName);
		if (text != null)
		{
			bytes = text.bytes;
		}
		return bytes;
	}

	//---------------------------------

	public static T Load<T>( string fn ) where T : class
	{
		// Looks in Resources first, then in asset bundles, and logs an error when neither has fn.
		T obj = null;

		if (obj == null)
		{
			obj = LoadFromResourcesToType<T>( fn );
		}

		if ( obj == null )
		{
			obj = LoadFromAssetBundleToType<T>( fn );
		}

		if (obj == null)
		{
			Debug.LogError("ロード失敗= " + fn);
		}

		return obj;
	}

	public static T Load<T>( string fn, LoadType md ) where T : class
	{
		// Same search as Load<T>(fn); md appears only in the log line.
		DebugLog("Load(" + fn + ")= " + md);

		T obj = null;

		if ( obj == null )
		{
			obj = LoadFromResourcesToType<T>( fn );
		}

		if ( obj == null )
		{
			obj = LoadFromAssetBundleToType<T>( fn );
		}

		if ( obj == null )
		{
			Debug.LogError( "ロード失敗= " + fn );
		}

		return obj;
	}

	private static Sprite[] spritesCh = null;
	private static string spritesChName = string.Empty;

	/// <summary>
	/// Loads every sprite sliced from the sheet at fp through Resources.LoadAll and returns the one
	/// whose name equals fn without extension, or null if none matches.
	/// </summary>
	public static Sprite LoadSpriteMultiple( string fp, string fn )
	{
		string f1 = Path.ChangeExtension(fp, null);
		string f2 = Path.ChangeExtension(fn, null);

		DebugLog( "Load(" + f1 + ")=" + f2);

		if ( spritesChName != f1 )
		{
			spritesCh = Resources.LoadAll<Sprite>( f1 );
		}

		return System.Array.Find<Sprite>( spritesCh, sprite => sprite.name.Equals( f2 ) );
	}

	/// <summary>
	/// Looks in Resources first, then in asset bundles; md is not consulted. Unlike the
	/// one-argument overload, it logs an error on failure.
	/// </summary>
	public static AudioClip AudioLoad( string fn, LoadType md )
	{
		AudioClip obj = null;

		if (obj == null)
		{
			obj = LoadFromResourcesToType<AudioClip>(fn);
		}

		if ( obj == null )
		{
			obj = LoadFromAssetBundleToType<AudioClip>( fn );
		}

		if (obj == null)
		{
			Debug.LogError("ロード失敗= " + fn);
		}

		return obj;
	}

	public static AudioClip AudioLoad( string fn )
	{
		AudioClip obj = null;

		if (obj == null)
		{
			obj = LoadFromResourcesToType<AudioClip>(fn);
		}

		if ( obj == null )
		{
			obj = LoadFromAssetBundleToType<AudioClip>( fn );
		}

		return obj;
	}

	public static T LoadResources<T>(string fn) where T : class
	{
		T obj = null;

		if (obj == null)
		{
			obj = LoadFromResourcesToType<T>(fn);
		}

		return obj;
	}

	//---------------------------------

	public static object LoadFromBinaryFile( string path )
	{
		// Deserializes the object graph that BinaryFormatter wrote to path, so the file must be
		// uncompressed, as SaveToBinaryFile writes it. Returns null when the file does not exist.
		if ( File.Exists( path ) )
		{
			FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			object obj = binaryFormatter.Deserialize(fileStream);
			fileStream.Close();

			DebugLog( "LoadFromBinaryFile(" + path + ")+ " + obj);
			return obj;
		}
		return null;
	}

	/// <summary>
	/// The using block closes the stream even if deserialization throws. The cast throws
	/// InvalidCastException when the stored object is not a T.
	/// </summary>
	public static T LoadFromBinaryFile<T>( string path ) where T : class
	{
		if (File.Exists(path))
		{
			object obj;

			using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				IFormatter formatter = new BinaryFormatter();
				obj = formatter.Deserialize(stream);
			}

			DebugLog("LoadFromBinaryFile(" + path + ")+ " + obj);

			return (T)obj;
		}
		return null;
	}

	/// <summary>
	/// Reads files written by SaveToBinaryFileZip. The gzip layer is removed before BinaryFormatter
	/// sees the data, so uncompressed files from SaveToBinaryFile won't read here.
	/// </summary>
	public static T LoadFromBinaryFileZip<T>( string path ) where T : class
	{
		if (File.Exists(path))
		{
			object obj;

			using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			using (GZipStream gzip = new GZipStream(stream, CompressionMode.Decompress))
			{
				IFormatter formatter = new BinaryFormatter();
				obj = formatter.Deserialize(gzip);
			}

			Debug.Log("LoadFromBinaryFile(" + path + ")+ " + obj);

			return (T)obj;
		}
		return null;
	}

	/// <summary>
	/// Deserializes a BinaryFormatter payload stored as a TextAsset in the unsuffixed bundle for
	/// fn's directory; path is used only in the log. Returns null when the asset is missing.
	/// </summary>
	public static object LoadFromAssetBundleFile( string path, string fn )
	{
		string ph = Path.GetFileName(fn);

		string ba = dataRoot + "/" + Path.GetDirectoryName(fn).ToLower() + ".unity3d";
		string fi = dataRootAsA + "/" + Path.GetDirectoryName(fn) + "/" + ph;

		object objx = null;

		TextAsset obj = LoadFromAssetBundleExecute<TextAsset>( ba, fi );
		if ( obj != null )
		{
			TextAsset tx = GameObject.Instantiate(obj);

			MemoryStream fs = new MemoryStream(tx.bytes);

			BinaryFormatter sf = new BinaryFormatter();
			objx = sf.Deserialize(fs);
			fs.Close();

			DebugLog("LoadFromAssetBundleFile(" + path + ")+ " + objx);
		}

		return objx;
	}


	// FileStreamでファイルに書き出し
	public static void SaveToBinaryFile( object obj, string path )
	{
		// FileMode.Create overwrites any existing file at path.
		using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
		{
			IFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, obj);
		}

		Debug.Log("SaveToBinaryFile(" + obj + ")= " + path);
	}

	// FileStreamでファイルに書き出し
	public static void SaveToBinaryFileZip( object obj, string path )
	{
		// The inner using disposes the gzip stream before the file stream, which writes the
		// compressed trailer before the file closes.
		using (Stream stream = new FileStream(path,FileMode.Create, FileAccess.Write))
		using (GZipStream gzip = new GZipStream(stream, CompressionMode.Compress))
		{
			IFormatter formatter = new BinaryFormatter();
			formatter.Serialize(gzip, obj);
		}

		Debug.Log("SaveToBinaryFile(" + obj + ")= " + path);
	}

	public static object LoadFromBinaryResources( string path )
	{
		// The extension is not stripped here, so path must omit it. If path is missing from
		// Resources, reading text.bytes throws.
		TextAsset text = (TextAsset)Resources.Load(path);

		MemoryStream fileStream = new MemoryStream(text.bytes);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		object obj = binaryFormatter.Deserialize(fileStream);
		fileStream.Close();

		DebugLog("LoadFromBinaryResources(" + obj + ")= " + path);
		return obj;
	}

	public static T LoadFromBinaryResources<T>(string path) where T : class
	{
		TextAsset text = (TextAsset)Resources.Load(path);

		MemoryStream fileStream = new MemoryStream(text.bytes);
		BinaryFormatter binaryFormatter = new BinaryFormatter();
		object obj = binaryFormatter.Deserialize(fileStream);
		fileStream.Close();

		DebugLog("LoadFromBinaryResources(" + path + ")+ " + obj);
		return (T)obj;
	}

	//--------------------------

	public static void SaveToJson(object obj, string path)
	{
		// Overwrites path with the JSON form of obj.
		string js = JsonMapper.ToJson(obj);
        File.WriteAllText(path, js);

		Debug.Log("SaveToJson(" + obj + ")= " + path);
	}

	public static T LoadFromJson<T>(string path) where T : class
	{
        // Returns null for a missing file; parse errors propagate from LitJson.
        if (File.Exists(path))
		{
			string js = File.ReadAllText(path);
			T ret = JsonMapper.ToObject<T>(js);

			Debug.Log("LoadFromJson(" + ret + ")= " + path);
			return ret;
		}

		return null;
	}

	public static List<T> LoadFromJsonList<T>(string path) where T : class
	{
		// There is no existence check, so a missing file throws from File.ReadAllText.
		string js = File.ReadAllText(path);
		List<T> ret = JsonMapper.ToObject<List<T>>(js);

		Debug.Log("LoadFromJson(" + ret + ")= " + path);
		return ret;
	}

	//--------------------------

	/// <summary>
	/// システムデータ要素を読み込む
	/// </summary>
	/// <param name="s">データ名</param>
	public static List<T> ReadDataSet<T>(string s)
	{
		// The file must be a gzip-compressed BinaryFormatter list, as SaveToBinaryFileZip writes
		// it. Returns null when the file is missing.
		string p = Application.streamingAssetsPath + "/data/" + s + ".bytes";
		return LoadFromBinaryFileZip<List<T>>(p);
	}
	public static List<T> ReadDataSet<T>()
	{
		// Example: ReadDataSet<Item>() reads <streaming assets>/data/Item.bytes.
		return ReadDataSet<T>(typeof(T).Name);
	}


	public static T LoadJson<T>(LoadType md)
	{
		// The file name comes from the type, so LoadJson<Item> looks for Item.json. With no
		// directory part, the asset-bundle mode searches bundles such as <streaming
		// assets>/_9.unity3d for the asset Assets/GameBundles/_9/Item.json.
		string fn = typeof(T).Name + ".json";

		DebugLog("LoadJson= " + fn);

		TextAsset obj;
		string tx = null;

		switch (md)
		{
			case LoadType.GameBundles:
				obj = LoadFromGameBundlesToType<TextAsset>(fn);
				if (obj != null)
				{
					tx = obj.text;
				}
				else
				{
					tx = null;
				}
				break;
			case LoadType.AssetBundle:
				obj = LoadFromAssetBundleToType<TextAsset>(fn);
				if (obj != null)
				{
					tx = obj.text;
				}
				else
				{
					tx = null;
				}
				break;
			case LoadType.Resources:
				obj = LoadFromResourcesToType<TextAsset>(fn);
				if (obj != null)
				{
					tx = obj.text;
				}
				else
				{
					tx = null;
				}
				break;
			default:
				tx = null;
				break;
		}

		// default(T), which is null for reference types, is returned when no text was found or md
		// selects no source.
		T ret = default(T);
		if (tx != null)
		{
			ret = JsonMapper.ToObject<T>(tx);
		}

		return ret;
	}


	/// <summary>
	/// Same source selection as LoadJson, but parses a JSON array into a list and returns null when
	/// nothing is found.
	/// </summary>
	public static List<T> LoadJsonList<T>(LoadType md)
	{
		string fn = typeof(T).Name + ".json";

		DebugLog( "LoadJson= " + fn );

		TextAsset obj;
		string tx = null;

		switch ( md )
		{
		case LoadType.GameBundles:
			obj = LoadFromGameBundlesToType<TextAsset>( fn );
			if ( obj != null ) {
				tx = obj.text;
			} else {
				tx = null;
			}
			break;

		case LoadType.AssetBundle:
			obj = LoadFromAssetBundleToType<TextAsset>( fn );
			if ( obj != null ) {
				tx = obj.text;
			} else {
				tx = null;
			}
			break;

		case LoadType.Resources:
			obj = LoadFromResourcesToType<TextAsset>( fn );
			if ( obj != null ) {
				tx = obj.text;
			} else {
				tx = null;
			}
			break;

		default:
			tx = null;
			break;
		}

		if ( tx == null ) return null;

		return JsonMapper.ToObject<List<T>>( tx );	
	}

	//--------------------------

	public static void SaveToMagPack( object obj, string path )
	{
		// Packs obj with MsgPack's ObjectPacker and overwrites path; LoadToMagPack reverses this.
		MsgPack.ObjectPacker pk = new MsgPack.ObjectPacker();
		byte[] bytes = pk.Pack(obj);
		File.WriteAllBytes(path, bytes);

		DebugLog( "SaveToMagPack(" + path + ")+ " + obj);
	}

	public static T LoadToMagPack<T>(string path) where T : class
	{
		// A missing file throws from File.ReadAllBytes.
		byte[] bytes = System.IO.File.ReadAllBytes(path);
		MsgPack.ObjectPacker pk = new MsgPack.ObjectPacker();
		T obj2 = pk.Unpack<T>(bytes);

		DebugLog( "LoadtToMagPack(" + path + ")+ " + obj2 );
		return obj2;
	}

	/// <summary>
	/// Builds a texture from image bytes. It first tries asset bundles for '&lt;path&gt;.bytes'
	/// (with the LANG_JP.bytes check), then GameResource/&lt;path&gt;.jpg if that exists, otherwise
	/// GameResource/&lt;path&gt;.png. md is not used, and the result is null when no bytes are
	/// found.
	/// </summary>
	public static Texture2D LoadTexture(string path, LoadType md)
	{
		byte[] bytes = null;

		Debug.Log("LoadTexture= " + path);

		bytes = null;

		if (bytes == null)
		{
			bytes = LoadFromAssetBundleToBinary( path + ".bytes");
		}

		if (bytes == null)
		{
			string ext = ".png";

			if (File.Exists( BinaryLoad.dataRootRes + "/" + path + ".jpg"))
			{
				ext = ".jpg";
			}

			bytes = LoadFromReadAllBytesToBinary( BinaryLoad.dataRootRes, path + ext );
		}

		if ( bytes != null )
		{
			// The 2x2 size is a placeholder, because LoadImage resizes the texture to the decoded
			// image.
			Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);

			tex.LoadImage(bytes);
			tex.anisoLevel = 0;
			tex.filterMode = FilterMode.Bilinear;
			// Apply(true, true) uploads the texture to the GPU and releases the CPU-side copy, so
			// scripts can no longer read or edit its pixels.
			tex.Apply(true, true);

			return tex;
		}

		return null;
	}

	// 共通
	public static Sprite LoadSprite(string path)
	{
		// Centered pivot and 100 pixels per unit.
		return LoadSprite( path, 0.5f, 0.5f, LoadType.Auto, 100.0f );
	}

	// 共通
	public static Sprite LoadSprite(string path, float pw, float ph, LoadType md)
	{
		// Passes LoadType.Auto and 1 pixel per unit; md is not forwarded.
		return LoadSprite( path, pw, ph, LoadType.Auto, 1.0f );
	}
	
	// ゲーム中の画像を差し替える用。
	public static Sprite LoadSprite(string path, float pw, float ph, LoadType md, float pp)
	{
		// pw and ph give the pivot as fractions of the size, so (0.5, 0.5) is the center. pp is
		// pixels per unit, so a 200-pixel-wide image at pp 100 is 2 units wide.
		Texture2D tex = LoadTexture(path, md);
		if (tex != null)
		{
			Sprite newSpr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(pw, ph), pp);

			string oriName = System.IO.Path.GetFileNameWithoutExtension(path);
			// The sprite is named after the bare file name so the update methods can tell whether
			// it already shows a given image.
			newSpr.name = oriName;

			return newSpr;
		}
		return null;
	}

	[System.Obsolete("LoadSpriteを使ってください")]
	public static Sprite loadPng2Sprite(string path, float pw, float ph, LoadType md)
	{
		return LoadSprite( path, pw, ph, md, 1.0f );
	}

	/// <summary>
	/// Keeps sr showing image with as few reloads as possible. It loads when sr has no sprite and
	/// destroys and clears the sprite when image is null or empty. It reloads only when the file
	/// name differs from the current sprite's name; for example, 'ui/a.png' matches a sprite named
	/// 'a'.
	/// </summary>
	public static void updatePng2Sprite(SpriteRenderer sr, string image, float pw, float ph, LoadType md)
	{
		if (sr.sprite == null)
		{
			if (!string.IsNullOrEmpty(image))
			{
				sr.sprite = LoadSprite(image, pw, ph, md, 1.0f);
			}
			return;
		}

		if (string.IsNullOrEmpty(image))
		{
			// Sprites created at runtime must be destroyed explicitly to release them.
			UnityEngine.Object.Destroy(sr.sprite);
			sr.sprite = null;
			return;
		}

		if (System.IO.Path.GetFileNameWithoutExtension(image) != sr.sprite.name)
		{
			UnityEngine.Object.Destroy(sr.sprite);
			sr.sprite = LoadSprite(image, pw, ph, md, 1.0f);
		}
	}

	/// <summary>
	/// Same rules as updatePng2Sprite, applied to a UI Image and loading through the four-argument
	/// LoadSprite.
	/// </summary>
	public static void updatePng2Image(Image sr, string image, float pw, float ph, LoadType md)
	{
		if (sr.sprite == null)
		{
			if (!string.IsNullOrEmpty(image))
			{
				sr.sprite = LoadSprite(image, pw, ph, md);
			}
			return;
		}

		if (string.IsNullOrEmpty(image))
		{
			UnityEngine.Object.Destroy(sr.sprite);
			sr.sprite = null;
			return;
		}

        if (System.IO.Path.GetFileNameWithoutExtension(image) != sr.sprite.name)
        {
            UnityEngine.Object.Destroy(sr.sprite);
            sr.sprite = LoadSprite(image, pw, ph, md);
        }
    }

	/// <summary>
	/// Replaces im's sprite with the asset at path (Resources, then asset bundles) unless the
	/// current sprite already has that file name. The loaded sprite is renamed so that the next
	/// call can match it.
	/// </summary>
	public static void LoadImageUpdate(Image im, string path)
	{
		string name = Path.GetFileNameWithoutExtension(path);

		if (im.sprite != null && im.sprite.name != name)
		{
            GameObject.Destroy(im.sprite);
			im.sprite = null;
		}

		if (im.sprite == null)
		{
			Sprite newSprite = Load<Sprite>(path);
			newSprite.name = name;
			im.sprite = newSprite;
		}
	}
}
