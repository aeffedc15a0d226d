/*
 * Base class for event handlers called by method name. execFunction finds a public method by name
 * on the runtime type through reflection, invokes it with the option array and returns its int
 * result; an empty name, "-" or a name with no match returns -1. Subclasses implement
 * callFunction. The constants are return codes, and the properties read the current data from
 * GameDatas.Instance.
 */
using UnityEngine;
using System;
using System.Reflection;

using AvgSystem;

public abstract class coreEventClassBase
{
    //--Enumユーティリティ-------------------
    /// <summary>
    /// Eventの種類
    /// </summary>
    public enum EventType{ Pre,Post,Select, Init, Load,End,Scene}

    /// <summary>
    /// 終了コードのENUM相当
    /// </summary>
    public const int NULL = 0;
    /// <summary>
    /// NULL and NORMAL share the value 0.
    /// </summary>
    public const int NORMAL = 0;
    public const int SKIP = 1;
    public const int END = 2;

    /// <summary>
    /// ユーザーデータ
    /// </summary>
    protected userDataSet _userData { get { return GameDatas.Instance.userData; } }
    protected systemDataSet _systemData { get { return GameDatas.Instance.systemData; } }
    protected avgDataControlUser _avgDataUser { get { return GameDatas.Instance.avgDataUser; } }

    public int execFunction(string name, object[] option)
    {
        Debug.Log("execFunction= " + name + ", " + this.GetType());
        int ret = -1;
        if (string.IsNullOrEmpty(name) || name == "-") return ret;

        System.Type t = this.GetType();
        // GetMethod matches public methods only.
        MethodInfo medi = t.GetMethod(name);
        if (medi != null) {
            Debug.Log("medi= " + medi.Name);
            // The method must return an int, and option must match its parameters.
            ret = (int)(medi.Invoke(this, option));
            Debug.Log("return= " + ret);
        }
        return ret;
    }
	
	/// <summary>
	/// 呼び出し
	/// </summary>
	/// <remarks>
	/// 関数名とオブジェクト配列にしたパラメーター配列から呼出を行います
	/// </remarks>
	public abstract int callFunction(string name, object[] arg, object[] option);
}
