/*
 * Keeps one bool per toggle and reports each change by name. Each OnChanged_N is a fixed-index
 * handler that passes the toggle index to OnChanged. OnChanged stores the value, sets the toggle,
 * and invokes _OnChanged. select and _toggleButton must each have at least n + 1 entries.
 */
using CoreSystem;
using UnityEngine;
using UnityEngine.UI;

public class ToggleSelector : MonoBehaviour
{
    public bool[] select;

    [SerializeField]
    private Toggle[] _toggleButton;

    [SerializeField]
    private Text _HelpText;

    [SerializeField]
    private string _HelpMess;

    [SerializeField]
    private string _TextResources;

    [SerializeField]
    private ButtonSelectorEvent _OnChanged;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Shows the help message from the _TextResources set, but only if a help text is assigned.
    /// </summary>
    public void OnHelpSelect(coreButtonEventData ev)
    {
        if (_HelpText)
        {
            _HelpText.text = TextResource.Get(_TextResources, _HelpMess, true);
        }
    }

    public void OnChanged( int n, bool b )
    {
        SetSelect( n, b );
        SetChanged( n );
    }

    public void OnChanged_0( bool b ){ OnChanged( 0, b ); }
    public void OnChanged_1( bool b ){ OnChanged( 1, b ); }
    public void OnChanged_2( bool b ){ OnChanged( 2, b ); }
    public void OnChanged_3( bool b ){ OnChanged( 3, b ); }
    public void OnChanged_4( bool b ){ OnChanged( 4, b ); }
    public void OnChanged_5( bool b ){ OnChanged( 5, b ); }
    public void OnChanged_6( bool b ){ OnChanged( 6, b ); }
    public void OnChanged_7( bool b ){ OnChanged( 7, b ); }
    public void OnChanged_8( bool b ){ OnChanged( 8, b ); }
    public void OnChanged_9( bool b ){ OnChanged( 9, b ); }

    public bool GetSelect( int n )
    {
        return select[ n ];
    }

    /// <summary>
    /// For an object named "Voice", index 2 set to true is reported as ("Voice_2", 1). False is
    /// reported as 0.
    /// </summary>
    public void SetChanged( int n )
    {
        string name = gameObject.name +"_"+ n;
        float value = ( select[ n ] ? 1 : 0 );
        _OnChanged.Invoke( name, value );
    }

    /// <summary>
    /// Keeps the stored flag and the toggle's displayed state in step.
    /// </summary>
    public void SetSelect( int n, bool b )
    {
        select[ n ] = b;
        _toggleButton[ n ].isOn = select[ n ];
    }
}
