/*
 * Plays a randomised test hit effect over the battle HUD. damageView starts a coroutine that picks
 * a random unit from the two division objects and spawns a number label at its on-screen position,
 * using either the damage or the recovery font. The coroutine then shakes the unit's image and
 * waits on the label's two TypefaceAnimator components before destroying it. The ViewBase
 * overrides are left empty.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class ViewController : ViewBase
{
    public GameObject HUD;
    public int targetDivi;
    public int targetUnit;
    public string panelName;

    public Camera viweCamera;

    public Font damage;
    public Font recovery;
    public GameObject fontPrefab;
    public GameObject panelsPrefab;

    private GameObject panels;
    
    public List<GameObject> divi = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    public void damageView()
    {
        StartCoroutine(ActionCoroutine());
    }

    IEnumerator ActionCoroutine()
    {
        GameObject damages = Instantiate(fontPrefab);

        damages.transform.parent = HUD.transform;
        damages.gameObject.SetActive(false);
        // Integer Random.Range excludes its upper bound, so the division is 0 or 1 and the unit
        // 0-5. divi needs two entries whose children are named unit0 to unit5, each with an image
        // child.
        targetDivi = Random.Range(0, 2);
        targetUnit = Random.Range(0, 6);
        Transform unitImage = divi[targetDivi].transform.Find("unit" + targetUnit + "/image");
        Transform targetTrans = divi[targetDivi].transform.Find("unit" + targetUnit).transform;
        if (Random.Range(0, 2) == 0)
        {
            damages.GetComponent<Text>().font = recovery;
        }
        else
        {
            damages.GetComponent<Text>().font = damage;
        }
        
        RectTransform canvasRect = HUD.GetComponent<RectTransform>();
        Vector2 viewportPos = viweCamera.WorldToViewportPoint(targetTrans.position);
        // Converts the 0-1 viewport position into an offset from the canvas centre. With a canvas
        // 800 wide, viewport x 0.5 gives 0 and x 1 gives 400.
        Vector2 WorldObject_ScreenPosition = new Vector2(((viewportPos.x * canvasRect.sizeDelta.x) - (canvasRect.sizeDelta.x * 0.5f)),
                                                        ((viewportPos.y * canvasRect.sizeDelta.y) - (canvasRect.sizeDelta.y * 0.5f)));
        damages.GetComponent<RectTransform>().anchoredPosition = WorldObject_ScreenPosition;

        float wait = Random.Range(0.0f, 1.5f);

        HUD.transform.Find("TextTest").GetComponent<Text>().text = "うえいとたいむ\n" + wait;
        string value = "0";
        // Each case picks a number of a different digit count. Integer ranges exclude the upper
        // bound, so case 0 gives 0-998 and case 3 gives 100000-999998.
        switch(Random.Range(0, 4))
        {
            case 0:
                value = Random.Range(0, 999).ToString();
                break;
            case 1:
                value = Random.Range(1000, 9999).ToString();
                break;
            case 2:
                value = Random.Range(10000, 99999).ToString();
                break;
            case 3:
                value = Random.Range(100000, 999999).ToString();
                break;
        }
        unitImage.DOShakePosition(0.75f, new Vector3(1f, 1f, 1f), 60, 60f, false, true);
        
        damages.gameObject.SetActive(true);
        damages.GetComponent<Text>().text = value;
        // The components are read by index, so the prefab's first TypefaceAnimator is the one
        // awaited here and its second is the one played after the random wait.
        while(damages.GetComponents<TypefaceAnimator>()[0].isPlaying)
        {
            yield return 0;
        }

        yield return new WaitForSeconds(wait);

        damages.GetComponents<TypefaceAnimator>()[1].Play();
        while(damages.GetComponents<TypefaceAnimator>()[1].isPlaying)
        {
            yield return 0;
        }

        Destroy(damages);

    }

    public override void ResetControlComponents()
    {

    }

    public override void SetControlComponents()
    {

    }

    public override void OnExecCue(string[] str)
    {

    }

    public override void SetInitialize(object obj)
    {

    }

    public override void DrawUpdate()
    {

    }
}
