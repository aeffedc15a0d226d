/*
 * When RootManager has not started yet, asks the TestMapLOader on this object to prepare its data
 * and then loads DebugInitGameScene. The static IsStart flag lets this happen at most once per
 * run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugRootManagerStart : MonoBehaviour
{

    [SerializeField]
    private int _number;
    [SerializeField]
    private string _file;
    static bool IsStart = false;
    void Start()
    {
        if (!IsStart)
        {
            if (!RootManagers.RootManager.isStart)
            {
                GetComponent<TestMapLOader>().SetData();

                SceneManager.LoadScene("DebugInitGameScene");

                IsStart = true;
            }
        }


    }

    // Update is called once per frame
    void Update()
    {

    }
}
