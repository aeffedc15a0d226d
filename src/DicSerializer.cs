/*
 * Serializable string-keyed map. The list m_flg of name/value pairs is the serialized data, and
 * m_Dic is a NonSerialized Dictionary rebuilt from it by DicUpdate after every set and remove.
 * Lookups read m_Dic, so after loading it must be rebuilt with DicUpdate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class DicSerializer<T>
{
	[Serializable]
	class DicList
	{
		public string name;
		public T value;

		public DicList ()
		{
			name = string.Empty;
			value = default(T);
		}
	}
	
	/// <summary>
	/// Holds one entry per name, because the setter updates an existing entry rather than adding
	/// another.
	/// </summary>
	List<DicList> m_flg;
	[NonSerializedAttribute]
	Dictionary<string, T> m_Dic;
	
	public DicSerializer ()
	{
		m_flg = new List<DicList> ();
		DicUpdate ();
	}
	
	public int Count {
		get {
			return m_flg.Count; 
		}
	}
	
	[OnDeserializing]
	internal void OnDeserializingMethod(StreamingContext context)
	{
	}
	
	public bool ContainsKey (string n)
	{
		return m_Dic.ContainsKey (n);
	}

	public bool ContainsValue (T n)
	{
		return m_Dic.ContainsValue(n);
	}
	
	// [] を用いたアクセスをできるようにする
	public object this [string n] {
		get {
			// A missing key throws KeyNotFoundException.
			return m_Dic [n]; 
		}
		set {
			DicList d = m_flg.Find (a => a.name.Equals (n));
			if (d == null) {
				d = new DicList ();
				d.name = n;
				m_flg.Add (d);
			}
			// A value not of type T throws InvalidCastException. Every set rebuilds the whole
			// dictionary.
			d.value = (T)value;
			DicUpdate ();
		}
	}
	
	public void Remove (string n)
	{
		DicList d = m_flg.Find (a => a.name.Equals (n));
		if (d != null) {
			m_flg.Remove (d);
		}

		DicUpdate ();
	}
	
	public void DicUpdate ()//非シリアライズフィールド用に、シリアライズフィールドの内容を辞書にコピーする処理
	{
		// Reuses the existing dictionary, or creates one when it is null.
		m_Dic = m_Dic ?? new Dictionary<string, T> ();
		
		// クリア
		m_Dic.Clear ();

		foreach (DicList res in m_flg) {
			m_Dic [res.name] = res.value;
		}
	}

	/// <summary>
	/// Builds a new boxed copy from the list, independent of m_Dic.
	/// </summary>
	public Dictionary <string,object> GetDic() {
		Dictionary <string,object> bDic = new Dictionary <string,object>();

		foreach (DicList res in m_flg) {
			bDic [res.name] = res.value;
		}

		return bDic;
	}
}
