/*
 * Base class for condition checks. Subclasses implement GetConditions(id) as a true/false test,
 * reading user data, system data and their flag arrays from the GameDatas singleton on each
 * access.
 */
using UnityEngine;

#pragma warning disable 168

namespace Conditions
{
    public abstract class ConditionsBase
    {
        protected userDataSet _userData { get { return GameDatas.Instance.userData; } }
        protected systemDataSet _systemData { get { return GameDatas.Instance.systemData; } }

        protected int[] _Flags { get { return GameDatas.Instance.userData.Flags; } }
        protected int[] _sFlags { get { return GameDatas.Instance.systemData.Flags; } }
        
        // 呼び出し専用(管理のため作成してね)
        public abstract bool GetConditions(int id);
    }
}
