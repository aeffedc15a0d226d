using UnityEngine;
using LitJson;

#if UNITY_EDITOR
using UnityEditor;
#endif

using AvgSystem;
using CoreSystem;

public class EditSevedatas : MonoBehaviour{
}
