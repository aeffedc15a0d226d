using System.Collections.Generic;

/// <summary>
/// 種族・特攻などの記号文字列の判定
/// </summary>
public static class MyStringExtensions
{
	/// <summary>
	/// s に key が何回含まれるか（key が空なら 0）
	/// </summary>
	public static int NTCountStr(this string s, string key)
	{
		if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(key))
		{
			return 0;
		}
		int cnt = 0;
		int idx = s.IndexOf(key);
		while (idx > -1)
		{
			cnt++;
			idx = s.IndexOf(key, idx + key.Length);
		}
		return cnt;
	}

	/// <summary>
	/// s が keys のどれかを含むか
	/// </summary>
	public static bool NTCompareStr(this string s, params string[] keys)
	{
		if (keys == null)
		{
			return false;
		}
		foreach (string key in keys)
		{
			if (NTCountStr(s, key) > 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// lst の中で s と同じものを返す（無ければ空文字）
	/// </summary>
	public static string NTCheckStr(this string s, List<string> lst)
	{
		string ret = lst.Find(a => a == s);
		return ret ?? string.Empty;
	}
}
