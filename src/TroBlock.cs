/*
 * Shows one trophy slot. Start writes the localized title from resTitle and hides the icon and
 * text. SetTro then shows the sprite and localized text for level n, or hides both for 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TroBlock : MonoBehaviour {
	[SerializeField] private Image toIcon;
	[SerializeField] private Text toTitle;
	[SerializeField] private Text toText;
	[SerializeField] private Sprite[] ToSprite;
	[SerializeField] private string resTitle;
	[SerializeField] private string[] resText;
	
	void Awake () {
	    
	}
    // Start is called before the first frame update
    void Start()
    {
    	toTitle.text = CoreSystem.TextResource.Get("scene_trophy",resTitle);
    	
    	// Start clears the icon and text, so a SetTro call made before this block's Start has run
    	// is wiped out.
    	toIcon.enabled = false;
    	toText.enabled = false;
    	toIcon.sprite = null;
    	toText.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void SetTro(byte n){
	    	if(n==0){
	    		toIcon.enabled = false;
	    		toText.enabled = false;
	    		toIcon.sprite = null;
	    		toText.text = string.Empty;
	    	}else{
	    		toIcon.enabled = true;
	    		toText.enabled = true;
	    		Debug.Log("resTitle= "+resTitle+" scene_trophy= "+n);
	    		// Level n reads index n-1, so level 2 uses ToSprite[1] and resText[1]. A level
	    		// beyond either array leaves that part enabled but unchanged.
	    		if(n-1<ToSprite.Length){
	    			toIcon.sprite = ToSprite[n-1];
	    		}
	    		if(n-1<resText.Length){
	    			toText.text = CoreSystem.TextResource.Get("scene_trophy",resText[n-1]);
	    		}
	    	}
    }
}
