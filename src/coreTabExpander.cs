/*
 * Manages a row of LockedButton2 tabs in which one index is current. SetButtonState sets
 * buttonEnabled true only for that index. SetNavigation links the other active, interactable tabs
 * left to right and optionally up to _ToUp and down to _ToDown, resetting navigation on the
 * current and unavailable tabs. OnCallBack switches the current tab from the event's buttonIndex,
 * rebuilds navigation, then forwards the event through _OnClick. Awake runs both steps so the
 * serialized _SelectButton takes effect.
 */
using CoreSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class coreTabExpander : MonoBehaviour
{
    [SerializeField]
    private List<LockedButton2> _button;
    [SerializeField]
    private int _SelectButton;

    [SerializeField]
    private bool _LockButton;

    [SerializeField]
    private GameObject _ToUp;
    [SerializeField]
    private GameObject _ToDown;



    [SerializeField]
    private coreButtonEvent _OnClick;


    public List<LockedButton2> button
    {
        get { return _button; }
    }
    public bool LockButton
    {
        get { return _LockButton; }
    }

    void Awake()
    {
        SetButtonState();
        SetNavigation();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetButtonState()
    {
        SetButtonState(_SelectButton);

    }
    /// <summary>
    /// An index outside the list leaves every tab with buttonEnabled false.
    /// </summary>
    public void SetButtonState(int n)
    {
        _SelectButton = n;
        for (int i = 0; i < _button.Count; i++)
        {

            _button[i].buttonEnabled = i == _SelectButton;



        }
    }

    public void SetNavigation()
    {

        List<GameObject> Ssle = new List<GameObject>();
        for (int i = 0; i < _button.Count; i++)
        {
            // The current tab is left out of the chain, so navigation never lands on it.
            if (i != _SelectButton && _button[i].gameObject.activeSelf && _button[i].ButtonTarget.interactable)
            {

                Ssle.Add(_button[i].gameObject);

            }
            else
            {
                NavigationSetters.ResetNavigation(_button[i].gameObject);
            }

        }

        NavigationSetters.HorizontalSetter(Ssle);

        if (_ToUp)
        {



            NavigationSetters.SideSetter(Ssle, _ToUp, PositionSide.Up, Ssle.Count);

        }

        if (_ToDown)
        {



            NavigationSetters.SideSetter(Ssle, _ToDown, PositionSide.Down, Ssle.Count);




        }

    }


    /// <summary>
    /// Only recolours the tabs through SetColorLock; the flag is otherwise exposed through
    /// LockButton.
    /// </summary>
    public void OnLock(bool b)
    {

        _LockButton = b;
        foreach (var v in _button)
        {

            v.SetColorLock(_LockButton);

        }

    }

    public void OnCallBack(coreButtonEventData ev)
    {

        SetButtonState(ev.buttonIndex);

        // State must be updated first, because SetNavigation reads _SelectButton to decide which
        // tab to leave out.
        SetNavigation();

        _OnClick.Invoke(ev);

    }


}
