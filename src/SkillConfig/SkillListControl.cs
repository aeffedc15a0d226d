/*
 * Builds a registry of every class carrying SkillClassSetupAttribute in the loaded assemblies,
 * then hands out new skill objects found by full type name, id or name. The constructor runs the
 * scan at once. Each found type goes into datas, and one prototype object of that type goes into
 * sbdatas at the same index. Id and name lookups read the prototype's fields and then create a new
 * object of the type at that index, so callers only reach prototypes through getClassAllInstance.
 * Overloads with extra arguments pass them to setBase on the new object, and each lookup returns
 * null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace SkillConfig
{
    [Serializable]
    public class SkillListControl
    {
        /// <summary>
        /// Registered types in scan order, kept at the same index as their prototypes in sbdatas;
        /// the id and name lookups depend on that alignment.
        /// </summary>
        [NonSerialized]
        private List<Type> datas;
        /// <summary>
        /// One object per entry of datas, made with the parameterless constructor, read for its id
        /// and name or returned by getClassAllInstance.
        /// </summary>
        [NonSerialized]
        private List<SkillBase> sbdatas;
        public int listCount { get { return datas.Count; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SkillListControl()
        {
            datas = new List<Type>();
            sbdatas = new List<SkillBase>();
            SetClassData();
        }

        /// <summary>
        /// 全クラス情報を取得
        /// </summary>
        public void SetClassData()
        {
            // Scans every loaded assembly. Where GetTypes throws, the types that did load are scanned.
            foreach (var ass in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (var typeobj in GetLoadableTypes(ass))
                {
                    // Inherit is true, and the attribute's default usage lets it pass to
                    // subclasses, so a class deriving from a marked class is registered too.
                    if (typeobj.GetCustomAttributes(typeof(SkillClassSetupAttribute), true).Length == 0)
                    {
                        continue;
                    }
                    AddClassType(typeobj);
                }
            }
            Debug.Log("Create SkillListControl instance." + datas.Count + "/" + sbdatas.Count);
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly ass)
        {
            try
            {
                return ass.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types that failed to load appear as null entries in Types, so they are dropped
                // here.
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// SkillConfigのタイプを追加
        /// </summary>
        public void AddClassType(Type t)
        {
            // The type must derive from SkillBase and have a parameterless constructor, or the
            // next line throws after datas has already grown by one. There is no duplicate check:
            // adding a type twice gives two entries, and the lookups return the first.
            datas.Add(t);
            sbdatas.Add((SkillBase)Activator.CreateInstance(t));
        }

        /// <summary>
        /// クラスのタイプを指定して空のインスタンスを渡す
        /// </summary>
        /// <param name="s">検索するクラスの完全名</param>
        /// <returns>データ未格納</returns>
        public SkillBase getClassFindType(string s)
        {
            foreach (Type t in datas)
            {
                // Matches Type.FullName, the same string each skill's GetTypeName returns, so a
                // stored GetTypeName value recreates an object of that class.
                if (t.FullName == s)
                {
                    return (SkillBase)Activator.CreateInstance(t);
                }
            }
            return null;
        }

        public SkillBase getClassFindType(string s,object[] d)
        {
            foreach (Type t in datas)
            {
                if (t.FullName == s)
                {
                    // Activator picks the constructor whose parameters fit the runtime types of
                    // the elements of d.
                    return (SkillBase)Activator.CreateInstance(t,d);
                }
            }
            return null;
        }

        /// <summary>
        /// クラスのIDを指定して空のインスタンスを渡す
        /// </summary>
        /// <param name="s">検索するデータのID</param>
        /// <returns>データ未格納</returns>
        public SkillBase getClassFindId(string s)
        {
            for (int i=0; i<sbdatas.Count; i++)
            {
                // Only the prototype's id is compared; the object returned is new, so changes to
                // it leave sbdatas untouched.
                if (sbdatas[i].id == s)
                {
                    return (SkillBase)Activator.CreateInstance(datas[i]);
                }
            }
            return null;
        }
        public SkillBase getClassFindId(string s,object[] d)
        {
            for (int i = 0; i < sbdatas.Count; i++)
            {
                if (sbdatas[i].id == s)
                {
                    return (SkillBase)Activator.CreateInstance(datas[i],d);
                }
            }
            return null;
        }

        /// <summary>
        /// クラスの Fromデータを入れて取得する
        /// </summary>
        public SkillBase getClassFindId(string s, object fd, object td, object f, object[] d,int c)
        {
            SkillBase sb = getClassFindId(s);
            if (sb != null)
            {
                // setBase fills the new object before the caller sees it; a miss returns null
                // without calling setBase.
                sb.setBase(fd, td, f, d, c);
            }
            return sb;
        }
        public SkillBase getClassFindId(string s, object fd, object td, object f, object[] d, int c,int p)
        {
            SkillBase sb = getClassFindId(s);
            if (sb != null)
            {
                sb.setBase(fd, td, f, d, c, p);
            }
            return sb;
        }

        /// <summary>
        /// 名前で探してさっさと初期化する処理
        /// </summary>
        public SkillBase getClassFindName(string s)
        {
            for (int i = 0; i < sbdatas.Count; i++)
            {
                if (sbdatas[i].name == s)
                {
                    return (SkillBase)Activator.CreateInstance(datas[i]);
                }
            }
            return null;
        }
        public SkillBase getClassFindName(string s,object fd,object td,object f,object[] d,int c)
        {
            SkillBase sb = getClassFindName(s);
            if (sb != null)
            {
                sb.setBase(fd, td, f, d,c);
            }
            return sb;
        }
        public SkillBase getClassFindName(string s, object fd, object td, object f, object[] d, int c,int p)
        {
            SkillBase sb = getClassFindName(s);
            if (sb != null)
            {
                sb.setBase(fd, td, f, d, c, p);
            }
            return sb;
        }

        public SkillBase[] getClassAllInstance()
        {
            // The array is new, but it holds the prototype objects themselves, so changing an
            // element changes what later id and name lookups compare against.
            return sbdatas.ToArray();
        }

    }

}
