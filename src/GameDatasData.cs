/*
 * Keeps one game's saved state: a keyed dictionary of values plus image, attachment and identifier
 * fields, all held in an inner serializable object that is what gets written to and read from
 * files. The outer class forwards properties to that inner object and adds typed accessors on the
 * dictionary. Per-type entries are keyed by the type's short name and can be stored as live
 * objects, clones, JSON text, MsgPack bytes or BinaryFormatter bytes, so a type must be read back
 * with the encoding it was written with. Stor and Restor snapshot and restore the dictionary
 * through a separate backup array, which the load and save methods move into the inner object only
 * around file I/O.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using MsgPack;

[System.Serializable]
public class GameDatasData : ICloneable
{

    /// <summary>
    /// Payload handed to BinaryLoad by saveData/saveDataN and returned by loadData/loadDataN.
    /// </summary>
    [System.Serializable]
    public class GameDatasDatas : ICloneable
    {
        /// <summary>
        /// Store behind every typed accessor. Stor and SetBinary pass values to BinaryFormatter, so
        /// values must be serializable or Serialize throws.
        /// </summary>
        public Dictionary<string, object> flg;
        /// <summary>
        /// Set here only by saveData; loadData moves it out to the outer backup field and nulls it.
        /// </summary>
        public byte[] backup;     // Formatters.Binary

        public byte[] image;    // Formatters.Binary


        /// <summary>
        /// BinaryFormatter bytes of a single object, written by SetAttache or filled with a default
        /// by GetAttache.
        /// </summary>
        public byte[] attache;

        public string  gameSeriale;
        public string  eqCode;
        public string   productName;


        public GameDatasDatas()
        {
            flg = new Dictionary<string, object>();

            backup = null;
            image = null;

            attache = null;

            gameSeriale = string.Empty;
            eqCode      = string.Empty;
            productName = string.Empty;
        }
        /// <summary>
        /// Copies every entry. ICloneable values are cloned, while others are shared by reference;
        /// boxed primitives behave as copies. Byte arrays are duplicated, and strings are shared
        /// because they are immutable.
        /// </summary>
        public object Clone()
        {
            var gd = new GameDatasData.GameDatasDatas();
            foreach (KeyValuePair<string,object> kvp in flg)
            {
                // A null value fails the "is ICloneable" test, so it is copied as null instead of
                // throwing.
                if (!(kvp.Value is ICloneable) || kvp.Value.GetType().IsPrimitive)
                {
                    gd.flg.Add(kvp.Key, kvp.Value);
                }
                else
                {
                    gd.flg.Add(kvp.Key, ((ICloneable)kvp.Value).Clone());
                }

            }
            
            gd.backup = backup == null ? null : (System.Byte[])backup.Clone();
            gd.image = image == null ? null : (System.Byte[])image.Clone();

            gd.attache = attache == null ? null : (System.Byte[])attache.Clone();

            gd.gameSeriale  = gameSeriale;
            gd.eqCode       = eqCode;
            gd.productName  = productName;

            return gd;
        }

        /// <summary>
        /// Sets only the two identifiers; productName is left unchanged.
        /// </summary>
        public void SetSeriale(string s, string n)
        {
            gameSeriale = s;
            eqCode = n;
        }

    }

    /// <summary>
    /// Replaced wholesale by loadData and loadDataN, so references to the old object or its
    /// dictionary go stale.
    /// </summary>
    public GameDatasData.GameDatasDatas m_datas;
    /// <summary>
    /// Snapshot of flg made by Stor. It lives outside m_datas except while saveData copies it in.
    /// </summary>
    public byte[] backup;     // Formatters.Binary

    public GameDatasData()
    {
        m_datas = new GameDatasData.GameDatasDatas();
    }

    /// <summary>
    /// Returns the live dictionary, so edits go straight into saved state. A reference taken before
    /// Restor or loadData keeps pointing at the replaced dictionary.
    /// </summary>
    public Dictionary<string, object> flg
    {
        get
        {
            return m_datas.flg;
        }
    }

    public byte[] image
    {
        get
        {
            return m_datas.image;
        }
        set
        {
            m_datas.image = value;
        }
    }

    public string gameSeriale
    {
        get
        {
            return m_datas.gameSeriale;
        }
        set
        {
            m_datas.gameSeriale = value;
        }
    }

    public string eqCode
    {
        get
        {
            return m_datas.eqCode;
        }
        set
        {
            m_datas.eqCode = value;
        }
    }

    public string productName
    {
        get
        {
            return m_datas.productName;
        }
        set
        {
            m_datas.productName = value;
        }
    }

    /// <summary>
    /// Replaces any earlier snapshot with the current flg serialized by BinaryFormatter.
    /// </summary>
    public void Stor()
    {
        using (var ms = new MemoryStream())
        {
            var bf = new BinaryFormatter();
            bf.Serialize(ms, m_datas.flg);
            ms.Position = 0;

            backup = ms.ToArray();
        }
        Debug.Log("Stor= " + backup.Length);
    }

    /// <summary>
    /// Needs a backup from Stor or loadData; with backup null, the log line throws
    /// NullReferenceException. flg becomes a new dictionary of deserialized copies, so objects held
    /// from before are no longer part of it.
    /// </summary>
    public void Restor()
    {
        Debug.Log("Restor= " + backup.Length);

        using (var ms = new MemoryStream(backup))
        {
            var bf = new BinaryFormatter();
            ms.Position = 0;
            m_datas.flg=(Dictionary<string, object>)bf.Deserialize(ms);
        }
    }



    /// <summary>
    /// Returns 0 for a missing key. The value must be a boxed int: a stored long or float makes the
    /// unboxing cast throw InvalidCastException.
    /// </summary>
    public int GetInt(string name)
    {
        if (m_datas.flg.ContainsKey(name))
        {
            return (int)m_datas.flg[name];
        }
        return 0;
    }
    /// <summary>
    /// Returns 0 for a missing key. A stored int such as 1 throws InvalidCastException instead of
    /// giving 1.0f.
    /// </summary>
    public float GetFloat(string name)
    {
        if (m_datas.flg.ContainsKey(name))
        {
            return (float)m_datas.flg[name];
        }
        return 0;
    }
    /// <summary>
    /// Returns null for a missing key; a non-string value throws InvalidCastException.
    /// </summary>
    public string GetString(string name)
    {
        if (m_datas.flg.ContainsKey(name))
        {
            return (string)m_datas.flg[name];
        }
        return null;
    }


    // ない場合は既存扱い
    public int GetInt(string name, object value)
    {
        // なければ生成、あれば何もしない
        if (m_datas.flg.ContainsKey(name))
        {

            return (int)m_datas.flg[name];
        }

        // Stores value first and casts afterwards, so a non-int value is kept even though the call
        // throws. Example: GetInt("hp", 100) on a missing key stores and returns 100, and later
        // calls return the stored value whatever default they pass.
        return (int)(m_datas.flg[name] = value);

    }
    public float GetFloat(string name, object value)
    {
        // なければ生成、あれば何もしない
        if (m_datas.flg.ContainsKey(name))
        {
            return (float)m_datas.flg[name];
        }
        // Same pattern as GetInt: value must be a boxed float, or the cast fails after storing it.
        return (float)(m_datas.flg[name] = value);
    }
    public string GetString(string name, object value)
    {
        // なければ生成、あれば何もしない
        if (m_datas.flg.ContainsKey(name))
        {
            return (string)m_datas.flg[name];
        }
        // Same pattern; value must be a string or null.
        return (string)(m_datas.flg[name] = value);
    }

    /// <summary>
    /// A missing name is ignored.
    /// </summary>
    public void DelData(string name)
    {
        if (m_datas.flg.ContainsKey(name))
        {
            m_datas.flg.Remove(name);
            return;
        }
    }
    /// <summary>
    /// Adds or overwrites; it never fails on a duplicate name.
    /// </summary>
    public void SetData(string name, object value)
    {
        m_datas.flg[name] = value;
    }

    // Jsonなどのシリアライズデータ用
    public void SetObject<T>() where T : class
    {
        // Key is the type's short Name without namespace, so same-named types in different
        // namespaces share one slot. T needs a public parameterless constructor or Activator
        // throws. An existing entry is left alone.
        if (!m_datas.flg.ContainsKey(typeof(T).Name))
        {
            m_datas.flg[typeof(T).Name] = System.Activator.CreateInstance<T>();
        }
    }
    /// <summary>
    /// If the key already exists, obj is discarded and the stored entry is kept.
    /// </summary>
    public void SetObject<T>(T obj) where T : class
    {
        if (!m_datas.flg.ContainsKey(typeof(T).Name))
        {
            m_datas.flg[typeof(T).Name] = obj;
        }
    }
    /// <summary>
    /// Returns the stored instance itself, so changes to it change the saved data. The cast throws
    /// if the slot holds JSON text or bytes written for the same type by another method.
    /// </summary>
    public T GetObject<T>() where T : class
    {
        if (!m_datas.flg.ContainsKey(typeof(T).Name))
        {
            m_datas.flg[typeof(T).Name] = System.Activator.CreateInstance<T>();
        }
        return (T)m_datas.flg[typeof(T).Name];
    }
    public void DelObject<T>() where T : class
    {
        if (m_datas.flg.ContainsKey(typeof(T).Name))
        {
            m_datas.flg.Remove(typeof(T).Name);
            return;
        }
    }
    /// <summary>
    /// Overwrites any earlier attachment; obj's type must be serializable.
    /// </summary>
    public void SetAttache(object obj)
    {
        using (var ms = new MemoryStream())
        {
            var bf = new BinaryFormatter();

            bf.Serialize(ms, obj);
            m_datas.attache = ms.ToArray();
        }
    }
    /// <summary>
    /// With no attachment, it stores the bytes of a new default T and returns that instance.
    /// Otherwise each call deserializes a fresh object, so edits persist only through SetAttache.
    /// </summary>
    public T GetAttache<T>() where T : class
    {
        T tt = null;
        if (m_datas.attache == null)
        {
            tt = System.Activator.CreateInstance<T>();
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();

                bf.Serialize(ms, tt);
                m_datas.attache = ms.ToArray();
            }
        }
        else
        {
            Debug.Log("get =>" + m_datas.attache);

            using (var ms = new MemoryStream(m_datas.attache))
            {
                var bf = new BinaryFormatter();
                ms.Position = 0;
                tt = (T)bf.Deserialize(ms);
            }
        }

        return tt;
    }


    // Jsonでのセーブ設定
    public void SetJson<T>(T obj) where T : class
    {
        var cn = typeof(T).Name;
        if (cn!=null)
        {
            // Stores pretty-printed JSON under the type name and replaces what was there. Only
            // fields JsonUtility serializes (public or [SerializeField]) survive.
            var json = JsonUtility.ToJson(obj,true);
            m_datas.flg[cn] = json;
        }
    }

    public T GetJson<T>() where T : class
    {
        var cn = typeof(T).Name;
        // On first access it stores the default instance's JSON but returns that instance itself.
        // Its later edits are not saved unless SetJson is called.
        if (!m_datas.flg.ContainsKey(cn))
        {
            T rtn = System.Activator.CreateInstance<T>();
            var json = JsonUtility.ToJson(rtn,true);
            m_datas.flg[cn] = json;
            return rtn;
        }

        Debug.Log("get =>" + m_datas.flg[cn]);
        // Each call parses a new object from the stored text.
        return JsonUtility.FromJson<T>((string)m_datas.flg[cn]);

    }


    
    // MsgPackでのセーブ設定
    public void SetPack<T>(T obj) where T : class
    {
        var cn = typeof(T).Name;
        if (cn != null)
        {
            var op = new ObjectPacker();
            // Stores the packed bytes; GetPack casts the slot back to byte[].
            var json = op.Pack(obj);
            m_datas.flg[cn] = json;
        }
    }

    public void SetCopy<T>(T obj) where T : class
    {
        var cn = typeof(T).Name;
        if (cn != null)
        {
            // Stores a clone, so later changes to obj do not reach saved data. obj must implement
            // ICloneable or the cast throws.
            m_datas.flg[cn] = ((ICloneable)obj).Clone();
        }
    }

    public T GetPack<T>() where T : class
    {
        var cn = typeof(T).Name;
        // On first access it packs and stores a default instance and returns that instance
        // unpacked.
        if (!m_datas.flg.ContainsKey(cn))
        {
            var op = new ObjectPacker();

            T rtn = System.Activator.CreateInstance<T>();
            var data = op.Pack(rtn);
            m_datas.flg[cn] = data;

            return rtn;
        }

        Debug.Log("get =>" + m_datas.flg[cn]);

        var temp = m_datas.flg[cn];
        var op2 = new ObjectPacker();
        // Returns a fresh object on each call; a slot holding anything but byte[] throws.
        return op2.Unpack<T>((byte[])temp);
    }

    public T GetCopy<T>() where T : class
    {
        var cn = typeof(T).Name;

        // The first call stores the new instance and returns that same object, so its edits are
        // live. Later calls return clones.
        if (!m_datas.flg.ContainsKey(cn))
        {
            m_datas.flg[cn] = System.Activator.CreateInstance<T>();
            return (T)m_datas.flg[cn];
        }

        Debug.Log("get =>" + m_datas.flg[cn]);

        return (T)((ICloneable)m_datas.flg[cn]).Clone();

    }


    // バイナリーでの設定
    public void SetBinary<T>(T obj) where T : class
    {
        // Serializes obj and replaces the slot with the resulting bytes.
        var cn = typeof(T).Name;
        if (cn != null)
        {
            Debug.Log("set(" + cn + ") => " + obj);

            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, obj);
                ms.Position = 0;


                m_datas.flg[cn] = ms.ToArray();
            }
        }

    }

    public T GetBinary<T>() where T : class
    {
        var cn = typeof(T).Name;
        T rtn = null;
        // On a missing key it stores the bytes of a default instance and returns that instance.
        if (!m_datas.flg.ContainsKey(cn))
        {
            Debug.Log("get(" + cn + ") => CreateInstance");
            rtn = System.Activator.CreateInstance<T>();
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();

                bf.Serialize(ms, rtn);
                m_datas.flg[cn] = ms.ToArray();
            }
        }
        else
        {
            Debug.Log("get(" + cn + ") => " + m_datas.flg[cn]);
            // A zero-length array skips deserializing, so rtn stays null and null is returned.
            if (((byte[])m_datas.flg[cn]).Length > 0)
            {
                using (var ms = new MemoryStream((byte[])m_datas.flg[cn]))
                {
                    var bf = new BinaryFormatter();
                    ms.Position = 0;
                    Debug.Log("get(" + cn + ") => " + ms.Length);
                    rtn = (T)bf.Deserialize(ms);
                }
            }
        }
        return rtn;
    }

    /// <summary>
    /// One-argument generic form stores BinaryFormatter bytes under the type name, unlike
    /// SetData(string, object).
    /// </summary>
    public void SetData<T>(T obj) where T : class
    {
        SetBinary<T>(obj);
    }

    public T GetData<T>() where T : class
    {
        return GetBinary<T>();
    }

    /// <summary>
    /// Returns whether nm existed before the call. It writes ob when the key is missing or when cl
    /// is true. Example: key present and cl false leaves the entry and returns true; cl true
    /// overwrites it and still returns true.
    /// </summary>
    public bool tryData(string nm,object ob,bool cl)
    {
        var rtn=m_datas.flg.ContainsKey(nm);
        if (!rtn || cl)
        {
            m_datas.flg[nm]=ob;
        }
        return rtn;
    }


    public int Count
    {
        get
        {
            return m_datas.flg.Count;
        }
    }

    public void loadData(string name)
    {
        m_datas = BinaryLoad.LoadFromBinaryFileZip<GameDatasData.GameDatasDatas>(name);
        // If the file carries no backup, the outer backup keeps whatever it held before loading.
        if (m_datas.backup != null)
        {
            backup = m_datas.backup;
            // Cleared so the loaded data does not also hold the backup.
            m_datas.backup = null;
            Debug.Log("loadData.backup= " + backup.Length);
        }
    }

    public void saveData(string name)
    {
        if (backup != null)
        {
            // m_datas.backup is not cleared after the save, so it stays set in memory.
            m_datas.backup = backup;
            Debug.Log("saveData.backup= " + m_datas.backup.Length);
        }
        BinaryLoad.SaveToBinaryFileZip(m_datas, name);
    }


    public void loadDataN(string name)
    {
        // The "as" cast yields null for a file holding another type, and the next line then throws
        // NullReferenceException.
        m_datas = BinaryLoad.LoadFromBinaryFile(name) as GameDatasData.GameDatasDatas;
        if (m_datas.backup != null)
        {
            backup = m_datas.backup;
            m_datas.backup = null;
            Debug.Log("loadData.backup= " + backup.Length);
        }
    }

    public void saveDataN(string name)
    {
        if (backup != null)
        {
            m_datas.backup = backup;
            Debug.Log("saveData.backup= " + m_datas.backup.Length);
        }
        BinaryLoad.SaveToBinaryFile(m_datas, name);
    }


  
    /// <summary>
    /// MemberwiseClone alone would share m_datas and backup. Both are replaced with copies so the
    /// clone shares no dictionary or array with the original.
    /// </summary>
    public object Clone()
    {
        GameDatasData gd = (GameDatasData)this.MemberwiseClone();
        gd.m_datas = (GameDatasData.GameDatasDatas)m_datas.Clone();

        gd.backup = backup == null ? null : (System.Byte[])backup.Clone();
        return gd;
    }
}
